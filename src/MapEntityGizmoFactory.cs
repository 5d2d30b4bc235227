/*
 * Creates gizmo instances for map-entity component blueprints from a configured prefab list and
 * parents them all under one shared root object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Entities;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
	public class MapEntityGizmoFactory : IMapEntityGizmoFactory
	{
		[Serializable]
		public class Settings
		{
			public List<AbtractMapEntityGizmo> GizmoPrefabs = new();
		}
		
		private Settings _settings;
		private DiContainer _container;
		private GameObject _gizmoParent;

		public GameObject GizmoParent
		{
			get
			{
				// Unity's null check also recreates the root if it was destroyed; the root gets a
				// GizmoParentVisibility with its dependencies injected.
				if (_gizmoParent == null)
				{
					_gizmoParent = new GameObject("All Gizmos");
					_container.Inject(_gizmoParent.AddComponent<GizmoParentVisibility>());
				}
				return _gizmoParent;
			}
		}

		public MapEntityGizmoFactory(Settings settings, DiContainer container)
		{
			_settings = settings;
			_container = container;
		}

		public bool HasGizmo(IMapEntityComponentBlueprint blueprint)
		{
			return _settings.GizmoPrefabs.Any(x => x.CanDrawFor(blueprint));
		}

		public AbtractMapEntityGizmo CreateGizmo(IMapEntityComponentBlueprint blueprint)
		{
			// The first prefab in list order that can draw the blueprint wins, matching the check
			// in HasGizmo.
			AbtractMapEntityGizmo prefab = _settings.GizmoPrefabs.FirstOrDefault(x => x.CanDrawFor(blueprint));
			if (prefab == null)
			{
				return null;
			}

			// Instantiated through the container so the gizmo's injected fields are filled; the
			// component of the prefab's concrete type is returned.
			GameObject instantiated = _container.InstantiatePrefab(prefab, GizmoParent.transform);
			return (AbtractMapEntityGizmo) instantiated?.GetComponent(prefab.GetType());
		}
	}
}
