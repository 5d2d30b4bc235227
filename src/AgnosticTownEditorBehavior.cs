/*
 * Shows, in the level editor, the town model that matches the faction a faction-agnostic town
 * resolves to. Entity edits, map-settings changes and, when the faction came from the terrain,
 * render updates at the entity's tile only set a dirty flag, and LateUpdate rebuilds at most once
 * per frame. PerformChanges reads the town's overridable data and resolves a faction index with
 * GetFactionIndex. CreateGameObjectOfFaction then maps that index and the serialized building type
 * to a map-entity id, replaces the spawned view only when the id changes, and sets the view's
 * level.
 */
using System;
using System.Linq;
using SongsOfConquest.Client.MapEntities;
using SongsOfConquest.Common.Adventure;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;
using Object = UnityEngine.Object;

namespace SongsOfConquest.LevelEditor
{
    public class AgnosticTownEditorBehavior : MonoBehaviour, ILevelEditorInjectable
    {
        [Inject]
        private IConvertTownTable _convertTownTable;
        [Inject]
        private IMapEntityManifest _entityManifest;
        [Inject]
        private ILevelEditorMapEntity _entity;
        [Inject]
        private ILevelEditorFacade _facade;
        [Inject]
        private Common.Map.IObjectSerializer _objectSerializer;
        [Inject]
        private ILevelEditorMapEntityInjector _injector;

        [FormerlySerializedAs("_arleonFortressPreviewSprite")] [SerializeField]
        private GameObject _previewObject;
        [SerializeField]
        private ConvertTownBuildingType _buildingType;

        private bool _isDirty;
        private GameObject _currentGameObject;
        /// <summary>
        /// Starts at ushort.MaxValue so the first resolved id, unless it is itself ushort.MaxValue,
        /// triggers a spawn.
        /// </summary>
        private ushort _currentId = ushort.MaxValue;
        
        
        [Inject]
        public void Initialize()
        {
            _entity.OnEntityChanged += HandleChanges;
            
            _facade.Serialization.OnMapSettingsChanged += HandleChanges;                
            
            // Marks the behaviour dirty at once so the first LateUpdate builds the initial view.
            HandleChanges();
        }

        void HandleChanges()
        {
            _isDirty = true;
        }
        
        AgnosticTownComponentOverridableData GetOverridableData()
        {
            if (_entity.TryCreateOverridableDataForComponent<AgnosticTownComponent, AgnosticTownComponentOverridableData>(_objectSerializer, out var data))
            {
                return data;
            }

            // Thrown when the entity has no AgnosticTownComponent data to build from.
            throw new NotImplementedException( $"Missing BasedOnFactionComponent-implementation for {gameObject.name}");
        }

        void LateUpdate()
        {
            // Any number of change notifications in one frame collapse into a single rebuild here.
            if(!_isDirty)
                return;

            PerformChanges();
            _isDirty = false;
        }

        void PerformChanges()
        {
            // Unregister from any map-stuff
            _facade.Render.UnregisterForUpdates(HandleChanges);

            if (_previewObject != null)
            {
                _previewObject.gameObject.SetActive(false);                
            }

            // Fetch data and apply it
            var data = GetOverridableData();
            var faction = GetFactionIndex(_facade, data, _entity.Position, out var isPositionBased);
            CreateGameObjectOfFaction(faction);

            // Only a theme-derived faction needs to follow render updates at the entity's
            // position; a forced faction does not.
            if (isPositionBased)
            {
                _facade.Render.RegisterForUpdates(_entity.Position, HandleChanges);
            }
            _isDirty = false;

            if (_previewObject != null)
            {
                _previewObject.gameObject.SetActive(false);
            }
        }

        void CreateGameObjectOfFaction(int factionIndex)
        {
            ushort id = 0;
            // If the table cannot resolve a building for this faction and type, the error is
            // logged and the current view and id are left as they are.
            try
            {
                id = (ushort)_convertTownTable.GetBuilding(factionIndex, _buildingType);
            }
            catch (Exception e)
            {
                Debug.LogError($"[AgnosticTownEditorBehaviour] {e.Message}");
                return;
            }

            // Rebuilding only on an id change keeps the existing instance when an edit leaves the
            // resolved building the same.
            if (_currentId != id)
            {
                _currentId = id;
                if (_currentGameObject != null)
                    Destroy(_currentGameObject);
                
                var blueprint = _entityManifest.GetBlueprint(id);
                    
                if (blueprint.TryGetComponentBlueprint(out ViewComponent viewComponent))
                {
                    var prefab = viewComponent.GetPrefab(ViewComponent.ViewType.Renderable);
                    if (prefab == null)
                    {
                        throw new NullReferenceException($"Found null prefab for {(AdventureMapEntities) id}");
                    }

                   
                    // Parented to this object without keeping world position, then injected with
                    // the entity so its own editor behaviours can read it.
                    _currentGameObject = Instantiate(prefab, transform, false);
                    _injector.Inject(_entity, _currentGameObject);
                }
            }

            if (_currentGameObject.TryGetComponent(out LevelController levelController))
            {
                // The level comes from the entity's LevelComponent data when present, otherwise 0.
                levelController.HandleLevelSet(0,
                    _entity.TryCreateOverridableDataForComponent<LevelComponent, LevelComponentOverridableData>(_objectSerializer, out var data)
                        ? data.Level
                        : 0);
            }
        }
        
        /// <summary>
        /// Resolution order: a forced faction on the town wins; a neutral town takes the terrain
        /// theme; otherwise the map metadata's forced faction for the town's team; failing that,
        /// the terrain theme. Metadata teams are compared with the StartingTeamType value minus
        /// one, so an enum value of 2 matches metadata team 1. Theme indices are shifted by one, so
        /// theme 0 gives faction index 1. isPositionBased is true exactly on the two theme paths.
        /// </summary>
        public static int GetFactionIndex(ILevelEditorFacade facade, AgnosticTownComponentOverridableData data, Vector2Int position, out bool isPositionBased)
        {
            isPositionBased = false;
            if (data.ForcedFaction.GetAsType() != FactionTypes.None)
            {
                return data.ForcedFaction.FactionIndex;
            }

            if (data.StartingTeam.Team == StartingTeamType.Neutral)
            {
                isPositionBased = true;
                return facade.Render.GetThemeAt(position) + 1;
            }

            var forcedFaction = facade.Serialization.GetMap().Metadata.ForcedFactions.FirstOrDefault(x =>
                x.Team == (int)data.StartingTeam.Team - 1);
            if (forcedFaction != null)
            {
                return forcedFaction.Faction.FactionIndex;
            }

            isPositionBased = true;
            return facade.Render.GetThemeAt(position) + 1;
        }
    }
}
