/*
 * Previews a town's initial buildings in the level editor by spawning their view prefabs on
 * matching build sites instead of drawing lines. RefreshData loads the build-site data and, when
 * the entity is also a faction-agnostic town, remaps its buildings to the resolved faction. It
 * then destroys the objects from the previous refresh and spawns a fresh set parented to this
 * gizmo. DrawGizmo is empty because the spawned objects are the visual.
 */
using System.Collections.Generic;
using SongsOfConquest.Common.Adventure;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Map;
using SongsOfConquest.UtilitiesLayer.Placeholder;
using Zenject;
using UnityEngine;
using SongsOfConquest.Client.MapEntities;

namespace SongsOfConquest.LevelEditor.Gizmos
{
	public class HasBuildSitesGizmo : AbtractMapEntityGizmo
	{
		private readonly List<GameObject> _spawnedObjects = new List<GameObject>();

		[Inject] private ILevelEditorFacade _facade;
		[Inject] private IConvertTownTable _convertTable;
	
		public override bool CanDrawFor(IMapEntityComponentBlueprint blueprint)
		{
			if (blueprint == null || !blueprint.IsVisibleInLevelEditor)
				return false;
			
			return blueprint.GetType() == typeof(HasBuildSitesComponent);
		}

		public override void RefreshData(LevelEditorMapEntityViewHandler viewHandler)
		{
			var data = viewHandler.Entity.Blueprint.GetComponentBlueprint<HasBuildSitesComponent>()
				.CreateOverridableData() as HasBuildSitesComponentOverridableData;
			
			viewHandler.Entity.Format.PopulateOverridableData(ObjectSerializer, data);

			TryPlaceInCenter(viewHandler);

			if (viewHandler.Entity.Blueprint.TryGetComponentBlueprint<AgnosticTownComponent>(out var agnosticTownComponent))
			{
				var agnosticData = agnosticTownComponent.CreateOverridableData() as AgnosticTownComponentOverridableData;
				viewHandler.Entity.Format.PopulateOverridableData(ObjectSerializer, agnosticData);
				
				var factionIndex = AgnosticTownEditorBehavior.GetFactionIndex(_facade, agnosticData, viewHandler.Entity.Position, out _);
				// Player, NoFaction and Custom leave the buildings as authored. Any other faction
				// index rewrites each building's faction and replaces the building with the
				// convert table's entry for that faction and its ConversionBuilding.
				if ((factionIndex != ImportantFactionId.Player) 
				    && (factionIndex != ImportantFactionId.NoFaction) 
				    && (factionIndex != ImportantFactionId.Custom))
				{
					foreach (var building in data.InitialBuildingReferences)
					{
						building.Faction = new FactionReference(factionIndex).GetAsType();
						building.Building = _convertTable.GetBuilding(factionIndex, building.ConversionBuilding);
					}
				}
			}
			
			// Earlier previews are destroyed before respawning so that repeated refreshes don't
			// stack duplicates.
			foreach (var go in _spawnedObjects)
				Object.Destroy(go);
			_spawnedObjects.Clear();
			
			// Working on a copy lets each site take at most one building without altering the
			// data's own list.
			var availableBuildSites = new List<BuildSiteDefinition>(data.SiteDefinitions);

			foreach (var building in data.InitialBuildingReferences)
			{
				// Each building takes the first free site of equal size, in list order; a building
				// with no matching site is skipped and uses no site.
				var siteIndex = availableBuildSites.FindIndex(x => x.Size == building.Size);
				if (siteIndex == -1)
					continue;
				var site = availableBuildSites[siteIndex];
				// The site is removed before the checks below, so a building skipped for being
				// empty or lacking a usable prefab still occupies its site.
				availableBuildSites.RemoveAt(siteIndex);

				if (building.IsEmpty || !_facade.MapEntities.MapEntityManifest.ContainsBlueprint((ushort)building.Building)) 
					continue;
				
				if (!_facade.MapEntities.MapEntityManifest.GetBlueprint((ushort)building.Building)
					    .TryGetComponentBlueprint<ViewComponent>(out var component)) 
					continue;
			
				if ((component._defaultPrefab == null) && (component._editorPrefab == null))
					continue;

				// The default prefab is preferred, with the editor prefab as the fallback.
				var prefab = component._defaultPrefab != null ? component._defaultPrefab : component._editorPrefab;
                                             
				// Site offsets are relative to the entity's tile; for example, an entity at (10,4)
				// with LocalPosition (2,-1) places the building on (12,3).
				var pos = new Vector2Int(viewHandler.Entity.Position.x + site.LocalPosition.x, viewHandler.Entity.Position.y + site.LocalPosition.y);
				// The prefab is offset -0.5 on x and z and lifted 0.01 from the converted point.
				// It is parented to this gizmo's transform.
				var go = Object.Instantiate(prefab, Facade.Render.PointToWorld(pos) + new Vector3(-0.5f, 0.01f, -0.5f), Quaternion.identity, transform);
				// Set Highest build site level after it's placed
				if (building.Upgraded)
				{
					var levelController = go.GetComponentInChildren<LevelController>();
					levelController?.HandleLevelSet(1, 2);
				}
				
				_spawnedObjects.Add(go);
			}
		}

		public override void DrawGizmo()
		{
		}
	}
}
