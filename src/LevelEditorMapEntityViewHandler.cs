using System.Collections.Generic;
using Fennelia.Cartography;
using SongsOfConquest.Common.Entities;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Ties one editor entity to its view object, its gizmos and the handlers of its child
	/// entities. The view follows the entity's tile; every entity change moves it and refreshes the
	/// gizmos.
	/// </summary>
	public class LevelEditorMapEntityViewHandler
	{
		/// <summary>
		/// The editor prefabs have their origin on the tile corner, so views are shifted half a
		/// tile; items are centred on their tile and get no shift.
		/// </summary>
		private static readonly Vector3 PrefabTileOffset = new Vector3(-0.5f, 0f, -0.5f);

		private readonly IRenderLevelEditorFacade _render;
		private readonly List<AbtractMapEntityGizmo> _gizmos = new List<AbtractMapEntityGizmo>();

		public ILevelEditorMapEntity Entity { get; }
		public LevelEditorMapEntityView View { get; }
		public List<LevelEditorMapEntityViewHandler> Children { get; } = new List<LevelEditorMapEntityViewHandler>();

		public LevelEditorMapEntityViewHandler(ILevelEditorMapEntity entity, LevelEditorMapEntityView view, IRenderLevelEditorFacade render)
		{
			Entity = entity;
			View = view;
			_render = render;

			Entity.OnEntityChanged += Refresh;
		}

		public void AddGizmo(AbtractMapEntityGizmo gizmo)
		{
			_gizmos.Add(gizmo);
		}

		/// <summary>
		/// Moves the entity and its children to the tile, keeping the children's offsets, and
		/// places the views where the converter puts that tile.
		/// </summary>
		public void SetPosition(Vector2Int position, ICartographyConverter converter)
		{
			Vector2Int delta = position - Entity.Position;
			foreach (LevelEditorMapEntityViewHandler child in Children)
			{
				child.SetPosition(child.Entity.Position + delta, converter);
			}

			if (delta != Vector2Int.zero)
			{
				// Raises OnEntityChanged, which refreshes the gizmos.
				Entity.Position = position;
			}

			PlaceView(converter.PointToWorld(position.ToInt2()));
		}

		/// <summary>
		/// Places the view on the entity's tile and lets every gizmo read the entity again.
		/// </summary>
		public void Refresh()
		{
			if (View == null)
			{
				return;
			}

			PlaceView(_render.PointToWorld(Entity.Position));

			foreach (AbtractMapEntityGizmo gizmo in _gizmos)
			{
				if (gizmo != null)
				{
					gizmo.RefreshData(this);
				}
			}
		}

		/// <summary>
		/// Destroys the view and the gizmos of this entity and of its children.
		/// </summary>
		public void Destroy()
		{
			Entity.OnEntityChanged -= Refresh;

			foreach (LevelEditorMapEntityViewHandler child in Children)
			{
				child.Destroy();
			}

			foreach (AbtractMapEntityGizmo gizmo in _gizmos)
			{
				if (gizmo != null)
				{
					Object.Destroy(gizmo.gameObject);
				}
			}
			_gizmos.Clear();

			if (View != null)
			{
				Object.Destroy(View.gameObject);
			}
		}

		private void PlaceView(Vector3 tileWorldPosition)
		{
			if (View == null)
			{
				return;
			}

			bool isItem = Entity.Blueprint != null && Entity.Blueprint.Category == MapEntityCategory.Item;
			View.transform.position = tileWorldPosition + (isItem ? Vector3.zero : PrefabTileOffset);
		}
	}
}
