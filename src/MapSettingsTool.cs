/*
 * Exposes the adventure map's settings to the level editor, reading and writing fields of the
 * map's Metadata and its starting resources. No map reference is kept: every accessor calls
 * _facade.Serialization.GetMap(), so each call sees whatever map that returns at that moment.
 * Per-team settings are stored as flat arrays of team-tagged records. Setters flatten editor
 * dictionaries into those arrays and drop values that mean "unset", while getters rebuild
 * dictionaries, prefilling teams 0 to 7 where a default is needed. Most setters finish with
 * SignalChange so subscribers to OnMapSettingsChanged can react.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Economy;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Lobby;
using SongsOfConquest.Common.Map;
using static SongsOfConquest.Common.Map.MapFormat;
using SongsOfConquest.Server.Adventure.Map.Provider;

namespace SongsOfConquest.LevelEditor {
    public class MapSettingsTool : AbstractTool, IMapSettingsTool {
        private ILevelEditorFacade _facade;
        private IToolbox _toolbox;
        /// <summary>
        /// Used only by GetLoseConditionsPerTeam, which round-trips each lose condition through
        /// JSON to produce copies detached from the stored map.
        /// </summary>
        private Fennelia.Utilities.IJsonSerializer _jsonSerializer;

        public MapSettingsTool(ILevelEditorFacade facade, IToolbox toolbox, Fennelia.Utilities.IJsonSerializer jsonSerializer) {
            _facade = facade;
            _toolbox = toolbox;
            _jsonSerializer = jsonSerializer;
        }

        public override bool AllowHotkeys => false;

        /// <summary>
        /// Reads the amount from the map's starting-resource entry for this resource type.
        /// </summary>
        public int GetResourceAmount(ResourceType type) {
            return GetResource(type).Amount;
        }

        /// <summary>
        /// Writes the amount directly onto the entry that GetResource returns from the map's
        /// StartingResources.
        /// </summary>
        public void SetResourceAmount(ResourceType type, int amount) {
            GetResource(type).Amount = amount;
        }

        private Resource GetResource(ResourceType type) {
            return _facade.Serialization.GetMap().Contents.StartingResources.GetResource(type);
        }

        public void SetWinConditions(AdventureWinCondition[] winConditions) {
            _facade.Serialization.GetMap().Metadata.WinConditions = winConditions;
            // Raised after the write, so listeners that read the metadata see the new value.
            SignalChange();
        }

        public AdventureWinCondition[] GetWinConditions() {
            return _facade.Serialization.GetMap().Metadata.WinConditions;
        }

        public void SetDescription(string description) {
            _facade.Serialization.GetMap().Metadata.Description = description;
            SignalChange();
        }

        public string GetDescription() {
            return _facade.Serialization.GetMap().Metadata.Description;
        }

        public void SetName(string name) {
            _facade.Serialization.GetMap().Metadata.Name = name;
            SignalChange();
        }

        public string GetName() {
            return _facade.Serialization.GetMap().Metadata.Name;
        }

        public void SetMapType(LevelType type) {
            _facade.Serialization.GetMap().Metadata.Type = type;
            SignalChange();
        }

        public LevelType GetMapType() {
            return _facade.Serialization.GetMap().Metadata.Type;
        }

        public MapTag[] GetMapTags() {
            return _facade.Serialization.GetMap().Metadata.MapTags;
        }

        public void SetMapTags(MapTag[] tags) {
            _facade.Serialization.GetMap().Metadata.MapTags = tags;
            SignalChange();
        }

        /// <summary>
        /// The boolean flags below share one pattern: the getter reads the metadata field, and the
        /// setter writes it and then calls SignalChange.
        /// </summary>
        public bool RandomEventsEnabled {
            get => _facade.Serialization.GetMap().Metadata.RandomEventsEnabled;
            set {
                _facade.Serialization.GetMap().Metadata.RandomEventsEnabled = value;
                SignalChange();
            }
        }

        public bool ShowFullTroopRosterInTowns {
            get => _facade.Serialization.GetMap().Metadata.ShowFullTroopRosterInTowns;
            set {
                _facade.Serialization.GetMap().Metadata.ShowFullTroopRosterInTowns = value;
                SignalChange();
            }
        }

        public bool FightOrFlightFleeingEnabled {
            get => _facade.Serialization.GetMap().Metadata.FightOrFlightFleeingEnabled;
            set {
                _facade.Serialization.GetMap().Metadata.FightOrFlightFleeingEnabled = value;
                SignalChange();
            }
        }

        public bool FightOrFlightJoiningEnabled {
            get => _facade.Serialization.GetMap().Metadata.FightOrFlightJoiningEnabled;
            set {
                _facade.Serialization.GetMap().Metadata.FightOrFlightJoiningEnabled = value;
                SignalChange();
            }
        }

        public bool BanModdedWielders {
            get => _facade.Serialization.GetMap().Metadata.BanModdedWielders;
            set {
                _facade.Serialization.GetMap().Metadata.BanModdedWielders = value;
                SignalChange();
            }
        }

        public string CustomWinText {
            get => _facade.Serialization.GetMap().Metadata.CustomWinText;
            set => _facade.Serialization.GetMap().Metadata.CustomWinText = value;
        }
        public string CustomLoseText {
            get => _facade.Serialization.GetMap().Metadata.CustomLoseText;
            set => _facade.Serialization.GetMap().Metadata.CustomLoseText = value;
        }

        public string GameConfig {
            get => _facade.Serialization.GetMap().Metadata.GameConfig;
            set => _facade.Serialization.GetMap().Metadata.GameConfig = value;
        }

        /// <summary>
        /// Shared by the level, count and revive limit setters. It turns a team-to-limit dictionary
        /// into CommanderLimit records, hands the array to the callback (which chooses the metadata
        /// field), then signals the change. Example: {0: 5, 1: -1, 2: 0} yields one record (team 0,
        /// limit 5); teams 1 and 2 are not stored, so both read back as -1.
        /// </summary>
        private void SetCommanderLimit(Dictionary<int, int> limits, Action<AdventureMapMetadata.CommanderLimit[]> callback) {
            var list = new List<AdventureMapMetadata.CommanderLimit>();
            foreach (int team in limits.Keys) {
                var limit = limits[team];
                // Zero and negative limits mean "no limit" and are left out, so the stored array
                // only ever holds real limits.
                if (limit > 0) {
                    list.Add(new AdventureMapMetadata.CommanderLimit(team, limit));
                }
            }

            callback(list.ToArray());

            SignalChange();
        }

        /// <summary>
        /// Inverse of SetCommanderLimit: every team 0 to 7 starts at -1, and each stored record
        /// then overwrites its team. Example: stored [(3, 10)] gives 3 → 10 and -1 for the other
        /// seven teams. A record for a team outside 0 to 7 is added as an extra key, because
        /// indexer assignment inserts missing keys.
        /// </summary>
        private Dictionary<int, int> GetCommanderLimit(AdventureMapMetadata.CommanderLimit[] limits) {
            var limitsForTeams = new Dictionary<int, int>();

            for (int i = 0; i < 8; i++) {
                limitsForTeams[i] = -1; //Default for all teams if no limit is set, is "no limit"
            }

            foreach (var limit in limits) {
                // If two records name the same team, the later one wins.
                limitsForTeams[limit.Team] = limit.Limit;
            }

            return limitsForTeams;
        }

        public void SetCommanderLevelLimitPerTeam(Dictionary<int, int> limits) {
            // The lambda only selects the target field; filtering and the change signal happen in
            // SetCommanderLimit.
            SetCommanderLimit(limits, entries => _facade.Serialization.GetMap().Metadata.CommanderLevelLimits = entries);
        }
        public Dictionary<int, int> GetCommanderLevelLimitPerTeam() {
            return GetCommanderLimit(_facade.Serialization.GetMap().Metadata.CommanderLevelLimits);
        }

        public void SetCommanderCountLimitPerTeam(Dictionary<int, int> limits) {
            SetCommanderLimit(limits, entries => _facade.Serialization.GetMap().Metadata.CommanderCountLimits = entries);
        }
        public Dictionary<int, int> GetCommanderCountLimitPerTeam() {
            return GetCommanderLimit(_facade.Serialization.GetMap().Metadata.CommanderCountLimits);
        }


        public void SetCommanderReviveLimitPerTeam(Dictionary<int, int> limits) {
            SetCommanderLimit(limits, entries => _facade.Serialization.GetMap().Metadata.CommanderReviveLimits = entries);
        }
        public Dictionary<int, int> GetCommanderReviveLimitPerTeam() {
            return GetCommanderLimit(_facade.Serialization.GetMap().Metadata.CommanderReviveLimits);
        }

        /// <summary>
        /// Entries whose faction has FactionIndex 0 are dropped, so those teams get no forced
        /// faction and are absent from the dictionary GetForcedFactionPerTeam returns.
        /// </summary>
        public void SetForcedFactionPerTeam(Dictionary<int, FactionReference> newForcedFactions) {
            _facade.Serialization.GetMap().Metadata.ForcedFactions =
                newForcedFactions
                .Where(kvp => kvp.Value.FactionIndex != 0)
                .Select(kvp => new AdventureMapMetadata.ForcedFaction(kvp.Key, kvp.Value))
                .ToArray();
            SignalChange();
        }

        /// <summary>
        /// Rebuilds a team-keyed dictionary from the stored records. ToDictionary throws
        /// ArgumentException if two records share a team, which this setter cannot produce because
        /// its input keys are unique.
        /// </summary>
        public Dictionary<int, FactionReference> GetForcedFactionPerTeam() {
            return _facade.Serialization.GetMap().Metadata.ForcedFactions.ToDictionary(
                ff => ff.Team,
                ff => ff.Faction
            );
        }

        /// <summary>
        /// Entries set to TeamColor.NotSelected are omitted; only teams with a chosen color are
        /// stored.
        /// </summary>
        public void SetForcedColorsPerTeam(Dictionary<int, TeamColor> newForcedColors) {
            _facade.Serialization.GetMap().Metadata.ForcedTeamColors =
                newForcedColors.Where(kvp => kvp.Value != TeamColor.NotSelected)
                .Select(kvp => new AdventureMapMetadata.ForcedTeamColor(kvp.Key, kvp.Value))
                .ToArray();
            SignalChange();
        }

        public Dictionary<int, TeamColor> GetForcedColorsPerTeam() {
            return _facade.Serialization.GetMap().Metadata.ForcedTeamColors.ToDictionary(
                ff => ff.Team,
                ff => ff.Color
            );
        }

        /// <summary>
        /// Null or empty names are dropped, so only teams with a typed name get a forced name.
        /// </summary>
        public void SetForcedNamesPerTeam(Dictionary<int, string> newForcedNames) {
            _facade.Serialization.GetMap().Metadata.ForcedNames =
                newForcedNames.Where(kvp => !string.IsNullOrEmpty(kvp.Value))
                .Select(kvp => new AdventureMapMetadata.ForcedName(kvp.Key, kvp.Value))
                .ToArray();
            SignalChange();
        }

        public Dictionary<int, string> GetForcedNamesPerTeam() {
            return _facade.Serialization.GetMap().Metadata.ForcedNames.ToDictionary(
                fn => fn.Team,
                fn => fn.Name
            );
        }

        /// <summary>
        /// Takes records rather than a dictionary and keeps only those with IsForced set. Team
        /// uniqueness is not checked here. If two kept records share a Team, GetForcedAisPerTeam
        /// will throw on the duplicate key.
        /// </summary>
        public void SetForcedAisPerTeam(IEnumerable<AdventureMapMetadata.ForcedAi> newForcedAis) {
            var forcedAis = newForcedAis.Where(kvp => kvp.IsForced).ToArray();
            _facade.Serialization.GetMap().Metadata.ForcedAis = forcedAis;
            SignalChange();
        }

        /// <summary>
        /// Each stored record is returned whole, keyed by its Team.
        /// </summary>
        public Dictionary<int, AdventureMapMetadata.ForcedAi> GetForcedAisPerTeam() {
            return _facade.Serialization.GetMap().Metadata.ForcedAis.ToDictionary(
                fn => fn.Team,
                fn => fn
            );
        }

        /// <summary>
        /// Entries set to ForcedPartnershipSetting.Custom are left out of the stored array, so
        /// those teams are missing from the getter's dictionary.
        /// </summary>
        public void SetForcedPartnershipsPerTeam(Dictionary<int, ForcedPartnershipSetting> forcedPartnerships) {
            _facade.Serialization.GetMap().Metadata.ForcedPartnerships =
                forcedPartnerships.Where(kvp => kvp.Value != ForcedPartnershipSetting.Custom)
                .Select(kvp => new AdventureMapMetadata.ForcedPartnership(kvp.Key, kvp.Value))
                .ToArray();
            SignalChange();
        }

        public Dictionary<int, ForcedPartnershipSetting> GetForcedPartnershipsPerTeam() {
            return _facade.Serialization.GetMap().Metadata.ForcedPartnerships.ToDictionary(
                fp => fp.Team,
                fp => fp.Partnership
            );
        }

        /// <summary>
        /// Flattens the per-team sets into one BannedBuilding record per (team, building, level). A
        /// team whose set holds two pairs contributes two records, and a team with an empty set
        /// contributes none.
        /// </summary>
        public void SetBannedBuildingsPerTeam(Dictionary<int, HashSet<(AdventureMapEntities, int)>> bannedBuildingsPerTeam) {
            var list = new List<AdventureMapMetadata.BannedBuilding>();
            foreach (int team in bannedBuildingsPerTeam.Keys) {
                foreach (var building in bannedBuildingsPerTeam[team]) {
                    list.Add(new AdventureMapMetadata.BannedBuilding(team, building.Item1, building.Item2));
                }
            }
            _facade.Serialization.GetMap().Metadata.BannedBuildings = list.ToArray();
            SignalChange();
        }

        /// <summary>
        /// Prefills an empty set for each team 0 to 7, so callers can index any of those teams
        /// without a key check. It then adds each stored ban to its team's set. A stored team
        /// outside 0 to 7 makes the indexer read throw KeyNotFoundException.
        /// </summary>
        public Dictionary<int, HashSet<(AdventureMapEntities, int)>> GetBannedBuildingsPerTeam() {
            var hashSet = new Dictionary<int, HashSet<(AdventureMapEntities, int)>>();
            for (int i = 0; i < 8; i++) {
                hashSet[i] = new();
            }

            foreach (var building in _facade.Serialization.GetMap().Metadata.BannedBuildings) {
                hashSet[building.Team].Add((building.Building, building.Level));
            }
            return hashSet;
        }


        /// <summary>
        /// Uses the same flattening as SetBannedBuildingsPerTeam, producing one BannedCommander
        /// record per team and commander reference.
        /// </summary>
        public void SetBannedCommandersPerTeam(Dictionary<int, HashSet<CommanderReference>> bannedCommandersPerTeam) {
            var list = new List<AdventureMapMetadata.BannedCommander>();
            foreach (int team in bannedCommandersPerTeam.Keys) {
                foreach (var reference in bannedCommandersPerTeam[team]) {
                    list.Add(new AdventureMapMetadata.BannedCommander(team, reference));
                }
            }
            _facade.Serialization.GetMap().Metadata.BannedCommanders = list.ToArray();
            SignalChange();
        }

        /// <summary>
        /// Uses the same 0 to 7 prefill and grouping as GetBannedBuildingsPerTeam. The set
        /// collapses repeated references for a team.
        /// </summary>
        public Dictionary<int, HashSet<CommanderReference>> GetBannedCommandersPerTeam() {
            var hashSet = new Dictionary<int, HashSet<CommanderReference>>();
            for(int i = 0; i < 8; i++) {
                hashSet[i] = new();
            }
            
            foreach(var reference in _facade.Serialization.GetMap().Metadata.BannedCommanders) {
                hashSet[reference.Team].Add(reference.Reference);
            }
            return hashSet;
        }
        
        /// <summary>
        /// Uses the same flattening scheme, producing one BannedResearchEntry per team and research
        /// type.
        /// </summary>
        public void SetBannedResearchPerTeam(Dictionary<int, HashSet<ResearchTypes>> bannedResearchPerTeam) {
            var list = new List<AdventureMapMetadata.BannedResearchEntry>();
            foreach (int team in bannedResearchPerTeam.Keys) {
                foreach (var reference in bannedResearchPerTeam[team]) {
                    list.Add(new AdventureMapMetadata.BannedResearchEntry(team, reference));
                }
            }
            _facade.Serialization.GetMap().Metadata.BannedResearch = list.ToArray();
            SignalChange();
        }

        /// <summary>
        /// Groups stored research bans by team into prefilled sets for teams 0 to 7. Other team
        /// indices throw on lookup.
        /// </summary>
        public Dictionary<int, HashSet<ResearchTypes>> GetBannedResearchPerTeam() {
            var hashSet = new Dictionary<int, HashSet<ResearchTypes>>();
            for (int i = 0; i < 8; i++) {
                hashSet[i] = new();
            }
            
            foreach(var reference in _facade.Serialization.GetMap().Metadata.BannedResearch) {
                hashSet[reference.Team].Add(reference.Research);
            }
            return hashSet;
        }

        /// <summary>
        /// Hands out copies: each stored condition is serialized to JSON and parsed back, so the
        /// editor can change the returned objects without touching the map until
        /// SetLoseConditionsPerTeam stores them. Grouping uses each condition's own Team field, and
        /// a team outside 0 to 7 throws on lookup.
        /// </summary>
        public Dictionary<int, HashSet<AdventureMapMetadata.LoseCondition>> GetLoseConditionsPerTeam() {
            var hashSet = new Dictionary<int, HashSet<AdventureMapMetadata.LoseCondition>>();
            for (int i = 0; i < 8; i++) {
                hashSet[i] = new();
            }
            foreach (var loseCondition in _facade.Serialization.GetMap().Metadata.LoseConditionDefinitions) {
                // Serializing and then deserializing gives a deep copy, with no shared nested
                // objects between the copy and the map's condition.
                var deepCopy = _jsonSerializer.FromJson<AdventureMapMetadata.LoseCondition>(_jsonSerializer.ToJson(loseCondition));
                hashSet[loseCondition.Team].Add(deepCopy);
            }
            return hashSet;
        }

        /// <summary>
        /// The dictionary keys are never written. Every condition is stored with the Team it
        /// already carries, so placing a condition under another key does not move it to that team.
        /// </summary>
        public void SetLoseConditionsPerTeam(Dictionary<int, HashSet<AdventureMapMetadata.LoseCondition>> bannedResearchPerTeam) {
            var list = new List<AdventureMapMetadata.LoseCondition>();
            foreach (int team in bannedResearchPerTeam.Keys) {
                list.AddRange(bannedResearchPerTeam[team]);
            }
            _facade.Serialization.GetMap().Metadata.LoseConditionDefinitions = list.ToArray();
            SignalChange();
        }

        /// <summary>
        /// Uses the same flattening scheme, producing one BannedSkill record per team and skill.
        /// </summary>
        public void SetBannedSkillsPerTeam(Dictionary<int, HashSet<SkillTypes>> bannedSkillsPerTeam) {
            var list = new List<AdventureMapMetadata.BannedSkill>();
            foreach (int team in bannedSkillsPerTeam.Keys) {
                foreach (var skill in bannedSkillsPerTeam[team]) {
                    list.Add(new AdventureMapMetadata.BannedSkill(team, skill));
                }
            }
            _facade.Serialization.GetMap().Metadata.BannedSkills = list.ToArray();
            SignalChange();
        }

        /// <summary>
        /// Groups stored skill bans by team into prefilled sets for teams 0 to 7. Other team
        /// indices throw on lookup.
        /// </summary>
        public Dictionary<int, HashSet<SkillTypes>> GetBannedSkillsPerTeam() {
            var hashSet = new Dictionary<int, HashSet<SkillTypes>>();
            for (int i = 0; i < 8; i++) {
                hashSet[i] = new();
            }

            foreach (var skill in _facade.Serialization.GetMap().Metadata.BannedSkills) {
                hashSet[skill.Team].Add(skill.Skill);
            }
            return hashSet;
        }

        /// <summary>
        /// The atmosphere setters write the value into both DefaultAtmosphereCondition and
        /// AtmosphereCondition, keeping the two equal after an edit. Their getters read only the
        /// default.
        /// </summary>
        public float defaultTime {
            get => _facade.Serialization.GetMap().Metadata.DefaultAtmosphereCondition.time;
            set {
                _facade.Serialization.GetMap().Metadata.DefaultAtmosphereCondition.time = value;
                _facade.Serialization.GetMap().Metadata.AtmosphereCondition.time = value;
                SignalChange();
            }
        }

        public float defaultRain {
            get => _facade.Serialization.GetMap().Metadata.DefaultAtmosphereCondition.rain;
            set {
                _facade.Serialization.GetMap().Metadata.DefaultAtmosphereCondition.rain = value;
                _facade.Serialization.GetMap().Metadata.AtmosphereCondition.rain = value;
                SignalChange();
            }
        }

        public float defaultWind {
            get => _facade.Serialization.GetMap().Metadata.DefaultAtmosphereCondition.wind;
            set {
                _facade.Serialization.GetMap().Metadata.DefaultAtmosphereCondition.wind = value;
                _facade.Serialization.GetMap().Metadata.AtmosphereCondition.wind = value;
                SignalChange();
            }
        }

        public float defaultThunder {
            get => _facade.Serialization.GetMap().Metadata.DefaultAtmosphereCondition.thunder;
            set {
                _facade.Serialization.GetMap().Metadata.DefaultAtmosphereCondition.thunder = value;
                _facade.Serialization.GetMap().Metadata.AtmosphereCondition.thunder = value;
                SignalChange();
            }
        }

        public HostileGrowthSpeed defaultHostileGrowth {
            get => _facade.Serialization.GetMap().Metadata.HostileGrowthPercentage;
            set {
                _facade.Serialization.GetMap().Metadata.HostileGrowthPercentage = value;
                SignalChange();
            }
        }

        public Fennelia.Sound.MusicType defaultMusicType {
            get => _facade.Serialization.GetMap().Metadata.TypeOfMusic;
            set {
                _facade.Serialization.GetMap().Metadata.TypeOfMusic = value;
                SignalChange();
            }
        }


        /// <summary>
        /// Leaves this tool by telling the toolbox to switch back to the previously active tool.
        /// </summary>
        public void Cancel() {
            _toolbox.ChangeToPreviousTool();
        }
        
        /// <summary>
        /// The null-conditional invoke means that, with no subscribers, changes are written without
        /// any notification.
        /// </summary>
        private void SignalChange() {
            _facade.Serialization.OnMapSettingsChanged?.Invoke();
        }
    }
}
