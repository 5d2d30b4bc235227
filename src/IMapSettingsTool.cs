/*
 * Reads and writes map-wide settings for the editor. These cover starting resources, win
 * conditions, name and description, map type and tags, default weather and music, gameplay
 * toggles, and per-team limits, forced choices, bans and lose conditions. Apart from the getters
 * and setters, Cancel is the only call. Most per-team data is passed as dictionaries keyed by an
 * int, so each setter takes every team's entries in one call and each getter returns them all
 * together.
 */
using System.Collections.Generic;
using Fennelia.Sound;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Economy;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Lobby;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Server.Adventure.Map.Provider;
using static SongsOfConquest.Common.Map.MapFormat.AdventureMapMetadata;

namespace SongsOfConquest.LevelEditor
{
    public interface IMapSettingsTool : ITool, Fennelia.Utilities.IState
    {
        /// <summary>
        /// Starting resources are read and written one resource type at a time, not as a whole set.
        /// </summary>
        int GetResourceAmount(ResourceType type); 
        void SetResourceAmount(ResourceType type, int amount);

        void Cancel();

        void SetWinConditions(AdventureWinCondition[] winConditions);
        AdventureWinCondition[] GetWinConditions();

        void SetDescription(string message);
        string GetDescription();

        void SetName(string name);
        string GetName();

        void SetMapType(LevelType type);
        LevelType GetMapType();

        MapTag[] GetMapTags();
        void SetMapTags(MapTag[] tags);

        /// <summary>
        /// Default ambient values for the map: time, rain, wind and thunder are floats, while
        /// hostile growth and music are enum choices.
        /// </summary>
        float defaultTime { get; set; }
        float defaultRain { get; set; }
        float defaultWind { get; set; }
        float defaultThunder { get; set; }
        HostileGrowthSpeed defaultHostileGrowth { get; set; }
        MusicType defaultMusicType { get; set; }

        /// <summary>
        /// Gameplay switches that apply to the whole map rather than to a single team.
        /// </summary>
        bool RandomEventsEnabled { get; set; }
        bool ShowFullTroopRosterInTowns { get; set; }
        bool FightOrFlightFleeingEnabled { get; set; }
        bool FightOrFlightJoiningEnabled { get; set; }

        string CustomWinText { get; set; }
        string CustomLoseText { get; set; }

        /// <summary>
        /// The game config is held as a plain string.
        /// </summary>
        string GameConfig { get; set; }

        bool BanModdedWielders { get; set; }

        /// <summary>
        /// Commander limits use an int value per int key. This pair sets the level limit, and the
        /// count and revive limits below use the same shape.
        /// </summary>
        void SetCommanderLevelLimitPerTeam(Dictionary<int, int> limits);
        Dictionary<int, int> GetCommanderLevelLimitPerTeam();
        
        void SetCommanderCountLimitPerTeam(Dictionary<int, int> limits);
        Dictionary<int, int> GetCommanderCountLimitPerTeam();

        void SetCommanderReviveLimitPerTeam(Dictionary<int, int> limits);
        Dictionary<int, int> GetCommanderReviveLimitPerTeam();

        /// <summary>
        /// Forced choices per team: faction, name, AI, color and partnership, each stored as one
        /// value per team key.
        /// </summary>
        void SetForcedFactionPerTeam(Dictionary<int, FactionReference> newForcedFactions);
        Dictionary<int, global::SongsOfConquest.Common.Gamestate.FactionReference> GetForcedFactionPerTeam();

        void SetForcedNamesPerTeam(Dictionary<int, string> newForcedNames);
        Dictionary<int, string> GetForcedNamesPerTeam();

        /// <summary>
        /// This is the one per-team setter that takes an IEnumerable rather than a dictionary. Its
        /// getter still returns a dictionary keyed by int.
        /// </summary>
        void SetForcedAisPerTeam(IEnumerable<ForcedAi> newForcedAis);
        Dictionary<int, ForcedAi> GetForcedAisPerTeam();

        void SetForcedColorsPerTeam(Dictionary<int, TeamColor> forcedColors);
        Dictionary<int, TeamColor> GetForcedColorsPerTeam();

        void SetForcedPartnershipsPerTeam(Dictionary<int, ForcedPartnershipSetting> forcedPartnerships);
        Dictionary<int, ForcedPartnershipSetting> GetForcedPartnershipsPerTeam();

        /// <summary>
        /// Banned buildings are stored as tuples of blueprint and sublevel. The same blueprint can
        /// therefore be banned at one sublevel and allowed at another.
        /// </summary>
        void SetBannedBuildingsPerTeam(Dictionary<int, HashSet<(AdventureMapEntities blueprint, int sublevel)>> bannedBuildingsPerTeam);
        Dictionary<int, HashSet<(AdventureMapEntities blueprint, int sublevel)>> GetBannedBuildingsPerTeam();

        /// <summary>
        /// Bans per team are sets, so adding the same commander, research or skill twice has no
        /// extra effect.
        /// </summary>
        void SetBannedCommandersPerTeam(Dictionary<int, HashSet<CommanderReference>> bannedCommandersPerTeam);
        Dictionary<int, HashSet<CommanderReference>> GetBannedCommandersPerTeam();

        void SetBannedResearchPerTeam(Dictionary<int, HashSet<ResearchTypes>> bannedResearchPerTeam);
        Dictionary<int, HashSet<ResearchTypes>> GetBannedResearchPerTeam();

        /// <summary>
        /// Lose conditions per team are also sets, allowing several conditions for each team.
        /// </summary>
        Dictionary<int, HashSet<LoseCondition>> GetLoseConditionsPerTeam();
        void SetLoseConditionsPerTeam(Dictionary<int, HashSet<LoseCondition>> loseConditionsPerTeam);

        void SetBannedSkillsPerTeam(Dictionary<int, HashSet<SkillTypes>> bannedBuildingsPerTeam);
        Dictionary<int, HashSet<SkillTypes>> GetBannedSkillsPerTeam();
    }
}
