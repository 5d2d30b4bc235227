/*
 * Loads, creates and saves level-editor maps, keeping the editor's entity state, the live map held
 * by the map provider and the save backends in step. Loading clears editor state and command
 * history, swaps the map into the provider, rebuilds editor entities from the map's entity
 * formats, and then records the level type and internal flag that later saves depend on. Saving
 * works on a copy of the live map with build-site entities removed. It derives human and AI player
 * counts from claimable and castle entities and writes through either the internal serializer or
 * the local one. New levels come from generators collected at construction and go through the same
 * load path, and callers hear about loads and saves through the OnMapLoaded and OnMapSaved
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Bitwave.Platform;
using Cysharp.Threading.Tasks;
using Fennelia.Cartography;
using Fennelia.GameConfig;
using Fennelia.Utilities;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Adventure.Map;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Economy;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Server.Adventure.Map.Provider;
using SongsOfConquest.Server.Map;
using SongsOfConquest.SocialPlatforms;
using UnityEngine;
using Zenject;
using Debug = UnityEngine.Debug;

namespace SongsOfConquest.LevelEditor
{
    /// <summary>
    /// LoadLevel sets _currentLevelIsInternal and _currentLevelType and SaveLevelTask reads them,
    /// so a save goes to the backend chosen at the last load unless the level name changes.
    /// </summary>
    public class SerializationLevelEditorFacade : ISerializationLevelEditorFacade
    {
        private IGameConfig                    _config;
        private IMapProvider                   _mapProvider;
        private ILevelEditorContext            _levelEditorContext;
        private ILocalLevelSerializer          _localSerializer;
        private IInternalLevelSerializer       _internalSerializer;
        private IJsonSerializer                _jsonSerializer;
        private IRenderLevelEditorFacade       _renderFacade;
        private ICommandsLevelEditorFacade     _commandsFacade;
        private IMapEntityLevelEditorFacade    _mapEntityFacade;
        private IObjectSerializer              _objectSerializer;
        private readonly IMapEntityManifestRetriever _mapEntityManifestRetriever;
        private readonly ILocalizationHandler        _localizationHandler;
        private readonly IActivityManager            _activityManager;
        private LevelEditorState               _state;

        /// <summary>
        /// Set by LoadLevel and cleared by SaveLevelTask when an internal map is saved under a new
        /// name; it decides whether a manual save goes to the internal serializer.
        /// </summary>
        private bool      _currentLevelIsInternal;
        /// <summary>
        /// Level type handed to both serializers; set at load and derived again from the editor
        /// context when an internal map is renamed.
        /// </summary>
        private LevelType _currentLevelType;

        /// <summary>
        /// Every TeamColor except None, built once; GetAllTeamColors copies it into a new list
        /// before taking colors, so this array keeps its full contents.
        /// </summary>
        private TeamColor[] _allAvailableTeamColors;

        /// <summary>
        /// Keyed by each generator's own Type; NewEmptyLevel expects an entry for the Empty type to
        /// be present.
        /// </summary>
        private Dictionary<LevelEditorMapGeneratorType, IEditorMapGenerator> _allGenerators = new Dictionary<LevelEditorMapGeneratorType, IEditorMapGenerator>();
        public LevelEditorMapGeneratorType[] AllMapGeneratorTypes => _allGenerators.Keys.ToArray();

        public SerializationLevelEditorFacade(IGameConfig                config,
                                              IMapProvider               mapProvider,
                                              ILevelEditorContext        levelEditorContext,
                                              ILocalLevelSerializer      localLevelSerializer,
                                              IInternalLevelSerializer   internalSerializer,
                                              IJsonSerializer            jsonSerializer,
                                              IRenderLevelEditorFacade   renderFacade,
                                              ICommandsLevelEditorFacade commandsFacade,
                                              LevelEditorState           state,
                                              IMapEntityLevelEditorFacade mapEntityFacade,
                                              IObjectSerializer objectSerializer,
                                              IMapEntityManifestRetriever _mapEntityManifestRetriever,
                                              DiContainer                container,
                                              ILocalizationHandler       localizationHandler,
                                              IActivityManager           activityManager)
        {
            _config                      = config;
            _mapProvider                 = mapProvider;
            _levelEditorContext          = levelEditorContext;
            _localSerializer             = localLevelSerializer;
            _internalSerializer          = internalSerializer;
            _jsonSerializer              = jsonSerializer;
            _renderFacade                = renderFacade;
            _commandsFacade              = commandsFacade;
            _state                       = state;
            _mapEntityFacade             = mapEntityFacade;
            _objectSerializer            = objectSerializer;
            this._mapEntityManifestRetriever = _mapEntityManifestRetriever;
            _localizationHandler         = localizationHandler;
            _activityManager             = activityManager;

            _allAvailableTeamColors = ((TeamColor[])Enum.GetValues(typeof(TeamColor))).Where(x => x != TeamColor.None).ToArray();

            // Every IEditorMapGenerator bound in the container is registered; two generators
            // reporting the same Type make Dictionary.Add throw, so construction fails.
            foreach (IEditorMapGenerator editor in container.ResolveAll<IEditorMapGenerator>().ToArray())
            {
                _allGenerators.Add(editor.Type, editor);
            }
        }

        public bool         IsCurrentLevelInternal => _currentLevelIsInternal;
        public LevelType    CurrentLevelType       => _currentLevelType;

        public Action<MapSerializationPayload> OnMapLoaded { get; set; }
        public Action<MapSerializationPayload> OnMapSaved  { get; set; }
        public Action                          OnMapSettingsChanged { get; set; }

        /// <summary>
        /// Wraps SaveLevelTask without a cancellation token; the returned code tells the caller
        /// whether the name was rejected.
        /// </summary>
        public Async<FileErrorCodes> SaveLevel(string levelName, bool autosave = false) => Async.FromUniTask(SaveLevelTask(levelName, autosave), null);

        /// <summary>
        /// Autosave writes a stripped copy under levelName straight to local storage and returns. A
        /// manual save renders a minimap, then either overwrites the internal map (when it is
        /// internal and the name is unchanged) or validates the name and saves locally. Example: an
        /// internal map loaded as A and saved as B leaves internal mode and is saved locally as B
        /// if no local B already exists.
        /// </summary>
        private async UniTask<FileErrorCodes> SaveLevelTask(string levelName, bool autosave, CancellationToken cancellationToken = default)
        {
            MapFormat mapToSave;
            bool      changedNameOnInternalMap;

            if (autosave)
            {
                // The autosave path skips the minimap, the starting-wielder list, the name checks
                // and the OnMapSaved callback.
                mapToSave = StripBuildSites(GetMap());

                (int humanPlayers, int aiPlayers) playerCountTuple = CalculateNumberOfPlayers();

                RefreshLocalMapWithPlayerCount(playerCountTuple);

                await _localSerializer.Save(_currentLevelType, levelName, mapToSave, null, playerCountTuple.humanPlayers, playerCountTuple.aiPlayers, cancellationToken);

                return FileErrorCodes.Success;
            }

            string previousName = GetMap().Metadata.PathName;

            // The live map's PathName takes the new name before any validation below, so it is
            // already changed when NameInvalid or NameTaken is returned.
            GetMap().Metadata.PathName = levelName;
            changedNameOnInternalMap   = previousName != levelName;
            Stopwatch sw = Stopwatch.StartNew();
            
            Texture2D minimapTexture = _renderFacade.GenerateMinimap();

            AdventureMapFormatImage texture = null;

            // A null minimap is allowed; the save then carries no image.
            if (minimapTexture != null) texture = new AdventureMapFormatImage(minimapTexture, AdventureMapFormatImage.ImageType.Minimap);

            // The elapsed time covers both generating the minimap and wrapping it as an image.
            Debug.Log($"Generated and encoded minimap to PNG in {sw.Elapsed.TotalMilliseconds}ms");

            // Only an internal level saved under its unchanged name goes back to the internal
            // serializer.
            if (_currentLevelIsInternal && !changedNameOnInternalMap)
            {
                mapToSave = StripBuildSites(GetMap());
                mapToSave.Metadata.TeamStartingWielders = GetStartingWielders(mapToSave);

                (int humanPlayers, int aiPlayers) playerCountTuple = CalculateNumberOfPlayers();

                RefreshLocalMapWithPlayerCount(playerCountTuple);
                
                // Here the local serializer only encodes the map and image into bytes; the
                // internal serializer then writes those bytes.
                byte[] data = await _localSerializer.PrepareMapFormatForSaving(mapToSave, texture, playerCountTuple.humanPlayers, playerCountTuple.aiPlayers, cancellationToken);

                _internalSerializer.Save(mapToSave.Metadata.PathName, _currentLevelType, data);

                // This payload always has IsInternal set to true. Execution then continues to the
                // common notification after the if/else, which is raised as well.
                OnMapSaved.SafeInvoke(new MapSerializationPayload {
                                                                      Name            = mapToSave.Metadata.PathName,
                                                                      LevelType       = _currentLevelType,
                                                                      IsInternal      = true
                                                                  });
            }
            else
            {
                // Renaming an internal map turns it into a local level. The type is derived from
                // the editor context the same way GetLevelType does it, so a Campaign level
                // becomes Adventure.
                if (changedNameOnInternalMap && _currentLevelIsInternal)
                {
                    _currentLevelIsInternal = false;
                    
                    switch (_levelEditorContext.CurrentContext)
                    {
                        case ContextIdentifier.Battle:
                            _currentLevelType = LevelType.Battle;
                            break;
                        default:
                            _currentLevelType = LevelType.Adventure;
                            break;
                    }
                    
                    Debug.LogWarning($"Name changed on an internal map from {previousName} to {levelName}. Saving locally by setting it to non-internal and level type:{_currentLevelType}");
                }

                // The placeholder name from GetUnnamedLevelName can never be saved manually.
                if (levelName == GetUnnamedLevelName())
                    return FileErrorCodes.NameInvalid;

                bool exists = await _localSerializer.Exists(_currentLevelType, levelName, cancellationToken);

                // An existing local file may be overwritten only under the name the map already
                // had. For example, a map loaded as A passes when saved as A, but saving it as an
                // existing B returns NameTaken.
                if (exists && levelName != previousName) return FileErrorCodes.NameTaken;

                mapToSave = StripBuildSites(GetMap());
                mapToSave.Metadata.TeamStartingWielders = GetStartingWielders(mapToSave);

                (int humanPlayers, int aiPlayers) playerCountTuple = CalculateNumberOfPlayers();

                RefreshLocalMapWithPlayerCount(playerCountTuple);
                
                await _localSerializer.Save(_currentLevelType, mapToSave, texture, playerCountTuple.humanPlayers, playerCountTuple.aiPlayers, cancellationToken);
            }

            // Reports the flag after any rename, so a renamed internal map is announced as
            // non-internal.
            OnMapSaved.SafeInvoke(new MapSerializationPayload {
                                                                  Name       = mapToSave.Metadata.PathName,
                                                                  LevelType  = _currentLevelType,
                                                                  IsInternal = _currentLevelIsInternal
                                                              });

            return FileErrorCodes.Success;
        }

        /// <summary>
        /// Writes the counts onto the live map returned by GetMap. Players is the sum, so 3 humans
        /// and 1 AI give 4.
        /// </summary>
        private void RefreshLocalMapWithPlayerCount((int humanPlayers, int aiPlayers) playerCountTuple)
        {
            MapFormat map = GetMap();

            map.Metadata.HumanPlayers = playerCountTuple.humanPlayers;
            map.Metadata.AIPlayers    = playerCountTuple.aiPlayers;
            map.Metadata.Players      = playerCountTuple.humanPlayers + playerCountTuple.aiPlayers;
        }
        
        /// <summary>
        /// Builds one entry for each team id from 0 through 7 out of the map's adventure spawn
        /// points, taking the first spawn point for that team whose commander has a name.
        /// </summary>
        private CommanderReference[] GetStartingWielders(MapFormat mapToSave)
        {
            var adventureSpawnPointEntries =
                mapToSave.GetAdventureSpawnPoints(_objectSerializer, _mapEntityManifestRetriever);

            CommanderReference[] team = new CommanderReference[8];

            for (int teamId = 0; teamId < 8; teamId++)
            {
                // DefaultIfEmpty supplies a Random-commander entry only when the map has no spawn
                // points at all; the name check below handles teams without a named match.
                CommanderReference superCommander = adventureSpawnPointEntries.DefaultIfEmpty(new AdventureMapFormatExtensions.AdventureSpawnPointEntry {commander = CommanderReference.Random})
                                                                               .FirstOrDefault(x => x.teamId == teamId && !string.IsNullOrEmpty(x.commander.Name)).commander;

                if (string.IsNullOrEmpty(superCommander.Name))
                    superCommander = CommanderReference.Random;
                team[teamId] = superCommander;
            }

            return team;
        }

        /// <summary>
        /// Works on a copy made through the JSON serializer, leaving the map returned by GetMap
        /// untouched. Iterating backwards keeps RemoveAt from shifting entries that have not been
        /// checked yet.
        /// </summary>
        private MapFormat StripBuildSites(MapFormat originalMapFormat)
        {
            MapFormat mapFormat = originalMapFormat.Copy(_jsonSerializer);

            for (int i = mapFormat.Contents.MapEntities.Count - 1; i >= 0; i--)
            {
                MapEntityFormat format = mapFormat.Contents.MapEntities[i];

                if (IsBuildSite(format.Id))
                    mapFormat.Contents.MapEntities.RemoveAt(i);
            }

            return mapFormat;
        }

        /// <summary>
        /// Looks up the blueprint by the entity format's Id, the same id that LoadLevel checks with
        /// BlueprintExists.
        /// </summary>
        private bool IsBuildSite(ushort blueprintId) => _mapEntityFacade.MapEntityManifest.GetBlueprint(blueprintId).Category == MapEntityCategory.BuildSite;

        /// <summary>
        /// The Battle context maps to Battle and any other context to Adventure; this method never
        /// returns Campaign.
        /// </summary>
        public LevelType GetLevelType()
        {
            LevelType levelType;

            switch (_levelEditorContext.CurrentContext)
            {
                case ContextIdentifier.Battle:
                    levelType = LevelType.Battle;
                    break;
                default:
                    levelType = LevelType.Adventure;
                    break;
            }

            return levelType;
        }

        /// <summary>
        /// Order matters here. State and command history are cleared before the provider gets the
        /// new map, and the entity cache is sized for the new map before it is reset and refilled.
        /// The level flags are set before OnMapLoaded so that handlers see the new values.
        /// </summary>
        public void LoadLevel(MapFormat map, LevelType levelType, bool isInternal = false)
        {
            _state.Clear();
            _commandsFacade.Clear();

            _mapProvider.ReplaceMap(map, silent: false);

            _mapEntityFacade.Cache.SetMapSize(map.Metadata.Size);
            _mapEntityFacade.Cache.Reset();

            // Walks backwards because entries whose blueprint no longer exists are removed from
            // the passed map object itself. Surviving entities are added to the cache and state in
            // reverse list order.
            for (var i = map.Contents.MapEntities.Count - 1; i >= 0 ; i--)
            {
                MapEntityFormat mapEntity = map.Contents.MapEntities[i];

                if (!_mapEntityFacade.BlueprintExists(mapEntity.Id))
                {
                    Debug.Log($"Removing entity format with id:{mapEntity.Id}. Blueprint does not exist anymore");
                    map.Contents.MapEntities.RemoveAt(i);
                    continue;
                }

                ILevelEditorMapEntity entity = _mapEntityFacade.Create(mapEntity);
                _mapEntityFacade.Cache.Add(entity);
                _state.MapEntities.Add(entity);
            }

            _currentLevelType     = levelType;
            _currentLevelIsInternal = isInternal;
            
            // Any level type other than Adventure or Campaign is reported as creating a battle
            // map.
            string richPresenceMapKey;

            switch (levelType)
            {
                case LevelType.Adventure:
                    richPresenceMapKey = "RichPresence/Details/CreatingAdventureMap";
                    break;
                case LevelType.Campaign:
                    richPresenceMapKey = "RichPresence/Details/CreatingCampaignMap";
                    break;
                default:
                    richPresenceMapKey = "RichPresence/Details/CreatingBattleMap";
                    break;
            }

            _activityManager.SetActivity(ActivityName.LevelEditor, new DynamicActivityData
            {
                OverrideDetails = new ActivityString(ActivityStringType.Localized, richPresenceMapKey),
            });

            OnMapLoaded.SafeInvoke(new MapSerializationPayload {
                                                                   Name       = map.Metadata.PathName,
                                                                   LevelType  = levelType,
                                                                   IsInternal = isInternal
                                                               });
        }

        public Async<bool> LoadLevel(string mapName, LevelType levelType, bool isInternal = false) => Async.FromUniTask(LoadLevelTask(mapName, levelType, isInternal), null);

        /// <summary>
        /// Any exception from either serializer or from LoadLevel becomes false; a null map also
        /// returns false without calling LoadLevel.
        /// </summary>
        private async UniTask<bool> LoadLevelTask(string mapName, LevelType levelType, bool isInternal, CancellationToken cancellationToken = default)
        {
            try
            {
                MapFormat map;

                if (isInternal)
                {
                    // Internal maps load by type and name without awaiting; local maps are first
                    // resolved to a file path.
                    map = _internalSerializer.Load(levelType, mapName, true);
                }
                else map = await _localSerializer.Load(_localSerializer.GetFilePath(levelType, mapName), cancellationToken, true);

                if (map != null) LoadLevel(map, levelType, isInternal);

                return map != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Counts the distinct starting teams owned by entities with blueprint id 54 or with
        /// castle-category blueprints, then splits them by the map's forced-AI settings. Example:
        /// castles for teams A, A and B plus an id-54 entity for C give three teams, and if only C
        /// is forced to AI the result is (2, 1).
        /// </summary>
        private (int humanPlayers, int aiPlayers) CalculateNumberOfPlayers()
        {
            // Reads the starting team from both a ClaimableComponent and an AgnosticTownComponent
            // blueprint, so one entity can add up to two entries.
            void FillStartingTeamFromClaimable(ILevelEditorMapEntity entity, List<StartingTeamType> listToFill)
            {
                ClaimableComponent startingTown = entity.Blueprint.GetComponentBlueprint<ClaimableComponent>();

                if (startingTown != null)
                {
                    var overridableData = startingTown.CreateOverridableData() as ClaimableComponentOverridableData;

                    if (overridableData != null)
                    {
                        // Overlays the values stored on this entity's format onto the freshly
                        // created data before the starting team is read.
                        entity.Format.PopulateOverridableData(_objectSerializer, overridableData);

                        if (overridableData.StartingTeam.Team != StartingTeamType.None) listToFill.Add(overridableData.StartingTeam.Team);
                    }
                }

                var startingAgnosticTown = entity.Blueprint.GetComponentBlueprint<AgnosticTownComponent>();

                if (startingAgnosticTown)
                {
                    var overridableData = startingAgnosticTown.CreateOverridableData() as AgnosticTownComponentOverridableData;

                    if (overridableData != null)
                    {
                        entity.Format.PopulateOverridableData(_objectSerializer, overridableData);

                        if (overridableData.StartingTeam.Team != StartingTeamType.None) listToFill.Add(overridableData.StartingTeam.Team);
                    }
                }
            }

            List<StartingTeamType> startingTeamTypes = new List<StartingTeamType>();

            foreach (ILevelEditorMapEntity entity in _state.MapEntities.Where(x => x.Blueprint.Id == 54))
            {
                FillStartingTeamFromClaimable(entity, startingTeamTypes);
            }

            // An entity that matches both filters is read twice; Distinct below removes the
            // repeated team.
            foreach (ILevelEditorMapEntity entity in _state.MapEntities.Where(x => x.Blueprint.Category == MapEntityCategory.Castle))
            {
                FillStartingTeamFromClaimable(entity, startingTeamTypes);
            }

            // None entries are already skipped by the local function; Distinct makes each team
            // count once, however many towns it owns.
            StartingTeamType[] teamsWithCastles = startingTeamTypes
                                                  .Where(x => x != StartingTeamType.None)
                                                  .Distinct()
                                                  .ToArray();

            int humans     = teamsWithCastles.Count(x => !HasForcedAI(x));
            int ais        = teamsWithCastles.Count(HasForcedAI);
            
            // A team counts as AI only when a ForcedAi entry for its id exists and is marked
            // forced. A team id of 0 or below, a null ForcedAis array or no matching entry all
            // count as human.
            bool HasForcedAI(StartingTeamType teamType)
            {
                bool hasForcedAI = false;
                int  teamId      = teamType.GetTeamId();

                MapFormat map = GetMap();
                    
                if (teamId > 0 && map.Metadata.ForcedAis != null)
                {
                    MapFormat.AdventureMapMetadata.ForcedAi forcedAi = map.Metadata.ForcedAis.FirstOrDefault(x => x.Team == teamId);

                    if (forcedAi != null) hasForcedAI = forcedAi.IsForced;
                }

                return hasForcedAI;
            }

            return (humans, ais);
        }

        /// <summary>
        /// Sentinel name that SaveLevelTask rejects with NameInvalid on a manual save.
        /// </summary>
        public string GetUnnamedLevelName() => "unnamedlevel";

        public MapFormat GetMap() => _mapProvider.GetMap();

        /// <summary>
        /// The Battle context ignores size and uses the battle default size; otherwise each side is
        /// the integer value of size, so a size whose value is 96 gives a 96 by 96 map. Unlike
        /// NewGeneratedLevel, this also fills the starting resources; both load the level as
        /// non-internal.
        /// </summary>
        public void NewEmptyLevel(string name, MapSize size)
        {
            Vector2Int mapSize;
            LevelType levelType;
            
            if (_levelEditorContext.CurrentContext == ContextIdentifier.Battle)
            {
                mapSize   = Constants.Battle.DEFAULT_MAP_SIZE;
                levelType = LevelType.Battle;
            }
            else
            {
                mapSize   = Vector2Int.one * (int) size;
                levelType = LevelType.Adventure;
            }

            // Indexing the dictionary throws KeyNotFoundException if no Empty generator was
            // registered.
            MapFormat map = _allGenerators[LevelEditorMapGeneratorType.Empty].GenerateSync(mapSize, new EmptyMapGeneratorSettings());

            map.Metadata.Name     = name;
            map.Metadata.PathName = name;
            map.Contents.StartingResources = GetResourceCopy();
            
            LoadLevel(map, levelType);
        }

        /// <summary>
        /// Returns an Async that completes when generation finishes, whether or not it succeeded.
        /// On failure no level is loaded and the previous map stays in place.
        /// </summary>
        public Async NewGeneratedLevel(string name, MapSize size, LevelEditorMapGeneratorType generatorType, ILevelEditorMapGeneratorSettings settings)
        {
            LevelType levelType;
            Vector2Int mapSize;
            
            if (_levelEditorContext.CurrentContext == ContextIdentifier.Battle)
            {
                mapSize   = Constants.Battle.DEFAULT_MAP_SIZE;
                levelType = LevelType.Battle;
            }
            else
            {
                mapSize   = Vector2Int.one * (int) size;
                levelType = LevelType.Adventure;
            }

            Async completionAsync = new Async();

            _allGenerators[generatorType].Generate(mapSize, settings).Wait(mapResponse =>
                                                        {
                                                            if (mapResponse.Success)
                                                            {
                                                                mapResponse.Value.Metadata.Name = name;
                                                                mapResponse.Value.Metadata.PathName = name;

                                                                LoadLevel(mapResponse.Value, levelType);
                                                            }

                                                            completionAsync.Complete();
                                                        });
            
            return completionAsync;
        }

        /// <summary>
        /// Produces eight color indices ordered by team id. Forced team colors are applied first,
        /// each color claimed at most once, and every other team then takes the next unused color
        /// in enum order. Example: if team 2 is forced to the first available color, team 0
        /// receives the second, team 1 the third and team 3 the fourth.
        /// </summary>
        public List<int> GetAllTeamColors()
        {
            MapFormat map = GetMap();

            List<TeamColor> availableColors = new List<TeamColor>();
            availableColors.AddRange(_allAvailableTeamColors);
            
            List<int> teamColors           = new List<int>();
            List<int> teamIdsToGenerateFor = new List<int>();
            for (int i = 0; i < 8; i++)
            {
                // 99 fills each slot until a forced or generated color index replaces it.
                teamColors.Add(99);
                teamIdsToGenerateFor.Add(i);
            }

            if (map.Metadata.ForcedTeamColors.Length > 0)
            {
                for (var i = 0; i < map.Metadata.ForcedTeamColors.Length; i++)
                {
                    var           forcedTeamColor = map.Metadata.ForcedTeamColors[i];
                    // A forced color already claimed by an earlier entry is no longer in the list,
                    // so IndexOf returns -1 and that later entry is ignored.
                    int colorReferenceIndex = availableColors.IndexOf(forcedTeamColor.Color);

                    if (forcedTeamColor.Color != TeamColor.None && colorReferenceIndex != -1)
                    {
                        // The forced team id is used directly as an index into the eight slots.
                        teamColors[forcedTeamColor.Team] = forcedTeamColor.Color.GetTeamColorIndex(0);

                        availableColors.RemoveAt(colorReferenceIndex);

                        int teamIdReferenceIndex = teamIdsToGenerateFor.IndexOf(forcedTeamColor.Team);
                        
                        if (teamIdReferenceIndex != -1) teamIdsToGenerateFor.RemoveAt(teamIdReferenceIndex);
                    }
                }
            }

            // The teams still listed take colors from the front of what remains, keeping enum
            // order.
            foreach (int teamId in teamIdsToGenerateFor)
            {
                TeamColor color = availableColors[0];
                availableColors.RemoveAt(0);
                teamColors[teamId] = color.GetTeamColorIndex(0);
            }

            return teamColors;
        }

        /// <summary>
        /// Reads the configured starting-resources cost and copies six resource amounts into a new
        /// state. The nested initializers set Amount on each resource member of the new object.
        /// </summary>
        TeamResourcesState GetResourceCopy()
        {
            var cost = _config.GetCost("resources.startingResources");

            TeamResourcesState copy = new TeamResourcesState
                                      {
                                          Gold              = { Amount = cost.GetAmount(ResourceType.Gold) },
                                          Stone             = { Amount = cost.GetAmount(ResourceType.Stone) },
                                          Wood              = { Amount = cost.GetAmount(ResourceType.Wood) },
                                          AncientAmber      = { Amount = cost.GetAmount(ResourceType.AncientAmber) },
                                          Glimmerweave      = { Amount = cost.GetAmount(ResourceType.Glimmerweave) },
                                          CelestialOre      = { Amount = cost.GetAmount(ResourceType.CelestialOre) },
                                      };
            return copy;
        }
    }
}
