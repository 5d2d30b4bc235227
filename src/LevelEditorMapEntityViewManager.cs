using System;
using System.Collections.Generic;
using SongsOfConquest.Client.Entities;
using SongsOfConquest.Common.Entities;
using UnityEngine;
using Zenject;
using Object = UnityEngine.Object;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Keeps one view per placed entity: a view is created for every entity of a loaded map and for
	/// each added entity, destroyed when its entity is removed, and refreshed when the entity is
	/// refreshed. Each view holds the entity's editor prefab, its injected editor behaviours and a
	/// gizmo for every component the gizmo factory can draw for.
	/// </summary>
	public class LevelEditorMapEntityViewManager : ILevelEditorMapEntityViewManager, IInitializable, IDisposable
	{
		private readonly ILevelEditorFacade _facade;
		private readonly ILevelEditorMapEntityInjector _injector;
		private readonly IMapEntityGizmoFactory _gizmoFactory;
		private readonly IGizmoSettingsManager _gizmoSettings;

		private readonly Dictionary<int, LevelEditorMapEntityViewHandler> _handlers = new Dictionary<int, LevelEditorMapEntityViewHandler>();
		private GameObject _viewParent;

		public Action<int> OnViewAdded { get; set; }
		public Action<int> OnViewRemoved { get; set; }

		public LevelEditorMapEntityViewManager(ILevelEditorFacade facade, ILevelEditorMapEntityInjector injector, IMapEntityGizmoFactory gizmoFactory, IGizmoSettingsManager gizmoSettings)
		{
			_facade = facade;
			_injector = injector;
			_gizmoFactory = gizmoFactory;
			_gizmoSettings = gizmoSettings;
		}

		/// <summary>
		/// Recreated if destroyed, like the gizmo parent.
		/// </summary>
		private GameObject ViewParent
		{
			get
			{
				if (_viewParent == null)
				{
					_viewParent = new GameObject("All Map Entity Views");
				}
				return _viewParent;
			}
		}

		public void Initialize()
		{
			_facade.MapEntities.OnEntityAdded += HandleEntityAdded;
			_facade.MapEntities.OnEntityRemoved += HandleEntityRemoved;
			_facade.MapEntities.OnEntityRefreshed += HandleEntityRefreshed;
			_facade.Serialization.OnMapLoaded += HandleMapLoaded;
			_gizmoSettings.OnSettingChanged += HandleGizmoSettingChanged;

			// A map may already be loaded before this subscribes.
			CreateAll();
		}

		public void Dispose()
		{
			_facade.MapEntities.OnEntityAdded -= HandleEntityAdded;
			_facade.MapEntities.OnEntityRemoved -= HandleEntityRemoved;
			_facade.MapEntities.OnEntityRefreshed -= HandleEntityRefreshed;
			_facade.Serialization.OnMapLoaded -= HandleMapLoaded;
			_gizmoSettings.OnSettingChanged -= HandleGizmoSettingChanged;

			DestroyAll();
		}

		public bool HasView(int entityId)
		{
			return _handlers.TryGetValue(entityId, out var handler) && handler.View != null;
		}

		public IMapEntityView GetView(int entityId)
		{
			return _handlers.TryGetValue(entityId, out var handler) ? handler.View : null;
		}

		public bool HasViewHandler(int entityId)
		{
			return _handlers.ContainsKey(entityId);
		}

		/// <summary>
		/// Returns null for an entity without a view.
		/// </summary>
		public LevelEditorMapEntityViewHandler GetViewHandler(int entityId)
		{
			return _handlers.TryGetValue(entityId, out var handler) ? handler : null;
		}

		private void HandleMapLoaded(MapSerializationPayload payload)
		{
			// Loading replaces every entity without remove events, so all views are rebuilt.
			DestroyAll();
			CreateAll();
		}

		private void HandleEntityAdded(EntityAddedPayload payload)
		{
			if (payload?.Entity == null)
			{
				return;
			}

			// A re-added id replaces its old view.
			RemoveView(payload.Entity.Id);
			_handlers.Add(payload.Entity.Id, CreateHandler(payload.Entity));
			OnViewAdded?.Invoke(payload.Entity.Id);
		}

		private void HandleEntityRemoved(EntityRemovedPayload payload)
		{
			if (payload != null)
			{
				RemoveView(payload.EntityId);
			}
		}

		private void HandleEntityRefreshed(EntityRefreshedPayload payload)
		{
			if (payload?.Entity != null && _handlers.TryGetValue(payload.Entity.Id, out var handler))
			{
				handler.Refresh();
			}
		}

		private void HandleGizmoSettingChanged()
		{
			foreach (LevelEditorMapEntityViewHandler handler in _handlers.Values)
			{
				RefreshRecursive(handler);
			}
		}

		private static void RefreshRecursive(LevelEditorMapEntityViewHandler handler)
		{
			handler.Refresh();
			foreach (LevelEditorMapEntityViewHandler child in handler.Children)
			{
				RefreshRecursive(child);
			}
		}

		private void CreateAll()
		{
			foreach (ILevelEditorMapEntity entity in _facade.MapEntities.All)
			{
				if (entity == null || _handlers.ContainsKey(entity.Id))
				{
					continue;
				}

				_handlers.Add(entity.Id, CreateHandler(entity));
				OnViewAdded?.Invoke(entity.Id);
			}
		}

		private void DestroyAll()
		{
			foreach (int entityId in new List<int>(_handlers.Keys))
			{
				RemoveView(entityId);
			}
		}

		private void RemoveView(int entityId)
		{
			if (!_handlers.TryGetValue(entityId, out var handler))
			{
				return;
			}

			_handlers.Remove(entityId);
			handler.Destroy();
			OnViewRemoved?.Invoke(entityId);
		}

		/// <summary>
		/// Builds the view of the entity and, recursively, of its child entities, each under its own
		/// root object.
		/// </summary>
		private LevelEditorMapEntityViewHandler CreateHandler(ILevelEditorMapEntity entity)
		{
			ushort blueprintId = entity.Blueprint != null ? entity.Blueprint.Id : entity.Format.Id;
			var root = new GameObject($"Map Entity {entity.Id} ({blueprintId})");
			root.transform.SetParent(ViewParent.transform, false);
			var view = root.AddComponent<LevelEditorMapEntityView>();

			if (entity.Blueprint != null && entity.Blueprint.TryGetComponentBlueprint<ViewComponent>(out var viewComponent))
			{
				GameObject prefab = viewComponent.GetPrefab(ViewComponent.ViewType.Editor);
				if (prefab != null)
				{
					GameObject instance = Object.Instantiate(prefab, root.transform);
					instance.transform.localPosition = Vector3.zero;
				}
			}

			_injector.Inject(entity, root);

			var handler = new LevelEditorMapEntityViewHandler(entity, view, _facade.Render);

			if (entity.ChildEntities != null)
			{
				foreach (ILevelEditorMapEntity child in entity.ChildEntities)
				{
					handler.Children.Add(CreateHandler(child));
				}
			}

			if (entity.Blueprint?.AllComponents != null)
			{
				foreach (IMapEntityComponentBlueprint component in entity.Blueprint.AllComponents)
				{
					if (component == null || !_gizmoFactory.HasGizmo(component))
					{
						continue;
					}

					AbtractMapEntityGizmo gizmo = _gizmoFactory.CreateGizmo(component);
					if (gizmo != null)
					{
						handler.AddGizmo(gizmo);
					}
				}
			}

			handler.Refresh();
			return handler;
		}
	}
}
