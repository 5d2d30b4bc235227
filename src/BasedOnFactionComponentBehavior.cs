/*
 * Shows, under a level-editor map entity, the adventure prefab of a faction taken either from the
 * terrain theme at the entity's tile or from the forced faction of its starting team, falling back
 * to the terrain when no team or faction is found. Entity changes, map-setting changes and render
 * updates for the watched tile only set a dirty flag, and LateUpdate rebuilds at most once per
 * frame. The child object is replaced only when the resolved blueprint id changes, and it receives
 * the starting level on every rebuild.
 */
using Fennelia.Utilities;
using SongsOfConquest.Client.MapEntities;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using System;
using System.Linq;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class BasedOnFactionComponentBehavior : MonoBehaviour, ILevelEditorInjectable
    {
        [Inject] private readonly SongsOfConquest.Common.Entities.IMapEntityManifest _entityManifest;
        [Inject] private readonly ILevelEditorMapEntity _entity;
        [Inject] private readonly ILevelEditorFacade _facade;
        [Inject] private readonly IObjectSerializer _objectSerializer;
        [Inject] private readonly ILevelEditorMapEntityInjector _injector;

        private GameObject _currentGameObject;
        /// <summary>
        /// Blueprint id of the child currently shown; ushort.MaxValue marks that none has been
        /// created yet, so the first resolved id normally differs and triggers instantiation.
        /// </summary>
        private ushort _currentId = ushort.MaxValue;
        private bool _isDirty = false;

        [Inject]
        public void Initialize()
        {
            _entity.OnEntityChanged += HandleChanges;
            _facade.Serialization.OnMapSettingsChanged += HandleChanges;

            // Only marks the behaviour dirty, so the first build happens in the next LateUpdate
            // rather than during injection.
            HandleChanges();
        }

        private BasedOnFactionComponentOverridableData GetOverridableData()
        {
            // The plain component is tried before the dwelling variant; whichever one the entity
            // carries supplies the data, and an entity with neither throws below.
            if (_entity.TryCreateOverridableDataForComponent<BasedOnFactionComponent, BasedOnFactionComponentOverridableData>(_objectSerializer, out BasedOnFactionComponentOverridableData data))
            {
                return data;
            }

            if (_entity.TryCreateOverridableDataForComponent<DwellingBasedOnFactionComponent, DwellingBasedOnFactionComponentOverridableData>(_objectSerializer, out DwellingBasedOnFactionComponentOverridableData dwellingData))
            {
                return dwellingData;
            }
            throw new System.NotImplementedException("Missing BasedOnFactionComponent-implementation for " + gameObject.name);
        }

        private void LateUpdate()
        {
            if (!_isDirty)
            {
                return;
            }
            // Rebuilding here folds any number of change events raised during a frame into one
            // rebuild.
            PerformChanges();
            _isDirty = false;
        }

        private void HandleChanges()
        {
            _isDirty = true;
        }

        private void PerformChanges()
        {
            // Drops the tile subscription from the previous build; the ground-theme path registers
            // again for the current position, while the team path leaves none.
            _facade.Render.UnregisterForUpdates(HandleChanges);

            var data = GetOverridableData();

            switch (data.Type)
            {
                case BasedOnFactionComponentType.Ground:
                    GetThemeFromGround(data);
                    break;
                case BasedOnFactionComponentType.StartingTeamType:
                    if (data.StartingTeam.Team == StartingTeamType.NoneSelected) // Find from ground
                    {
                        GetThemeFromGround(data);
                    }
                    else // If player
                    {
                        // Forced-faction teams are compared against the starting team's enum value
                        // minus one, so a StartingTeam value of 1 matches the forced faction with
                        // Team 0.
                        var playerFaction = _facade.Serialization.GetMap().Metadata.ForcedFactions.FirstOrDefault(x => x.Team == (int)data.StartingTeam.Team - 1);

                        if (playerFaction != null) //Are we able to find faction?
                        {
                            CrateGameObjectOfFaction(playerFaction.Faction.FactionIndex, data);
                        }
                        else //Use fallback
                        {
                            GetThemeFromGround(data);
                        }
                    }
                    break;
            }

            _isDirty = false;
        }

        private void GetThemeFromGround(BasedOnFactionComponentOverridableData data)
        {
            var themeIndex = _facade.Render.GetThemeAt(_entity.Position);
            // The theme index is shifted by one to form the faction index, e.g. theme 0 asks for
            // the blueprint of faction 1.
            CrateGameObjectOfFaction(themeIndex + 1, data);

            // Watching the tile means repainting its theme marks the behaviour dirty and
            // re-resolves the faction.
            _facade.Render.RegisterForUpdates(_entity.Position, HandleChanges);
        }

        private void CrateGameObjectOfFaction(int factionIndex, BasedOnFactionComponentOverridableData data)
        {
            // When the data has no blueprint for this faction, the current child is left as it is.
            if (!data.TryGetFactionBlueprintId(factionIndex, out var blueprint))
            {
                return;
            }
            // Recreating only on a changed id keeps the existing child when events fire without
            // altering the faction.
            if (_currentId != blueprint)
            {
                _currentId = blueprint;

                if (_currentGameObject != null)
                {
                    UnityEngine.Object.Destroy(_currentGameObject);
                }

                if (_entityManifest.GetBlueprint(blueprint).TryGetComponentBlueprint<SongsOfConquest.Common.Entities.ViewComponent>(out var viewComponent))
                {
                    var prefab = viewComponent.GetPrefab(SongsOfConquest.Common.Entities.ViewComponent.ViewType.Adventure);

                    if (prefab == null)
                    {
                        throw new System.NullReferenceException($"Found null prefab for {(AdventureMapEntities)blueprint}");
                    }

                    _currentGameObject = UnityEngine.Object.Instantiate(prefab, transform, false);
                    _injector.Inject(_entity, _currentGameObject);
                }
            }

            // Runs even when the blueprint is unchanged, so edits to the starting level reach the
            // existing child.
            var controller = _currentGameObject.GetComponent<LevelController>();
            if (controller != null)
            {
                controller.HandleLevelSet(0, data.StartingLevel);
            }
        }

        private void OnDestroy()
        {
            // Null checks cover destruction before injection filled the fields.
            if (_entity != null)
            {
                _entity.OnEntityChanged -= HandleChanges;
            }
            if (_facade != null)
            {
                _facade.Serialization.OnMapSettingsChanged -= HandleChanges;
            }
        }
    }
}
