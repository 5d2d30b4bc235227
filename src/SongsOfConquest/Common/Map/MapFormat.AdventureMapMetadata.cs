using System;
using System.Collections.Generic;
using Fennelia.AtmosphereNS;
using Fennelia.Sound;
using SongsOfConquest.Common.Adventure;
using SongsOfConquest.Common.Ai;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Lobby;
using Newtonsoft.Json;
using SongsOfConquest.Server.Adventure.Map.Provider;
using SongsOfConquest.Server.Map;
using UnityEngine;

namespace SongsOfConquest.Common.Map
{
    public partial class MapFormat
    {
        /// <summary>
        /// Everything about a map that is not a tile or an entity: its names, size, player counts,
        /// the rules and the per-team settings. Per-team settings are flat arrays of entries that
        /// each carry their team index (0 to 7).
        /// </summary>
        [Serializable]
        public class AdventureMapMetadata
        {
            /// <summary>
            /// Shown name (a localization key or plain text) and the file name the map is saved under.
            /// </summary>
            public string Name;
            public string PathName;
            public string Description;
            public string ApplicationVersion;

            public LevelType Type = LevelType.Adventure;
            public MapTag[] MapTags = { MapTag.None };
            public bool IsRandomlyGenerated;

            /// <summary>
            /// Width and height in tiles.
            /// </summary>
            public Vector2Int Size;
            public Vector2Int SeedOffset;

            public int Players;
            public int HumanPlayers;
            public int AIPlayers;

            public AdventureWinCondition[] WinConditions = Array.Empty<AdventureWinCondition>();
            public LoseCondition[] LoseConditionDefinitions = Array.Empty<LoseCondition>();
            public string CustomWinText;
            public string CustomLoseText;

            public AtmosphereCondition DefaultAtmosphereCondition = new();
            public AtmosphereCondition AtmosphereCondition = new();
            public HostileGrowthSpeed HostileGrowthPercentage = HostileGrowthSpeed.Normal;
            public MusicType TypeOfMusic;

            public bool RandomEventsEnabled = true;
            public List<RandomEventDefinitionData> CustomRandomEvents = new List<RandomEventDefinitionData>();
            public bool ShowFullTroopRosterInTowns;
            public bool FightOrFlightFleeingEnabled = true;
            public bool FightOrFlightJoiningEnabled = true;
            public bool BanModdedWielders;

            /// <summary>
            /// Name of the game configuration the map runs with; empty for the default one.
            /// </summary>
            public string GameConfig;

            public CommanderLimit[] CommanderLevelLimits = Array.Empty<CommanderLimit>();
            public CommanderLimit[] CommanderCountLimits = Array.Empty<CommanderLimit>();
            public CommanderLimit[] CommanderReviveLimits = Array.Empty<CommanderLimit>();

            public ForcedFaction[] ForcedFactions = Array.Empty<ForcedFaction>();
            public ForcedTeamColor[] ForcedTeamColors = Array.Empty<ForcedTeamColor>();
            public ForcedName[] ForcedNames = Array.Empty<ForcedName>();
            public ForcedAi[] ForcedAis = Array.Empty<ForcedAi>();
            public ForcedPartnership[] ForcedPartnerships = Array.Empty<ForcedPartnership>();

            public BannedBuilding[] BannedBuildings = Array.Empty<BannedBuilding>();
            public BannedCommander[] BannedCommanders = Array.Empty<BannedCommander>();
            public BannedResearchEntry[] BannedResearch = Array.Empty<BannedResearchEntry>();
            public BannedSkill[] BannedSkills = Array.Empty<BannedSkill>();

            /// <summary>
            /// The starting commander of each team, indexed by team id; written when the map is saved.
            /// </summary>
            public CommanderReference[] TeamStartingWielders = Array.Empty<CommanderReference>();

            /// <summary>
            /// The minimap stored beside the map file; not part of the map's own text.
            /// </summary>
            [JsonIgnore, NonSerialized]
            public AdventureMapFormatImage Image;

            /// <summary>
            /// Settings of the editor's quick play; null until first used.
            /// </summary>
            public QuickPlaySettings QuickPlaySettings;

            /// <summary>
            /// A team without a stored starting commander gets a random one.
            /// </summary>
            public CommanderReference GetStartingWielder(int team)
            {
                if (TeamStartingWielders == null || team < 0 || team >= TeamStartingWielders.Length)
                {
                    return CommanderReference.Random;
                }

                return TeamStartingWielders[team];
            }

            /// <summary>
            /// Human and AI players together, as counted when the map was last saved.
            /// </summary>
            public int GetTotalPlayerCount()
            {
                return Players;
            }

            public int GetHumanPlayerCount()
            {
                return HumanPlayers;
            }

            [Serializable]
            public class CommanderLimit
            {
                public int Team;
                public int Limit;

                public CommanderLimit(int team, int limit)
                {
                    Team = team;
                    Limit = limit;
                }
            }

            [Serializable]
            public class ForcedFaction
            {
                public int Team;
                public FactionReference Faction;

                public ForcedFaction(int team, FactionReference faction)
                {
                    Team = team;
                    Faction = faction;
                }
            }

            [Serializable]
            public class ForcedTeamColor
            {
                public int Team;
                public TeamColor Color;

                public ForcedTeamColor(int team, TeamColor color)
                {
                    Team = team;
                    Color = color;
                }
            }

            [Serializable]
            public class ForcedName
            {
                public int Team;
                public string Name;

                public ForcedName(int team, string name)
                {
                    Team = team;
                    Name = name;
                }
            }

            /// <summary>
            /// A team played by the AI. ForceMode also fixes the AI's difficulty to Difficulty.
            /// </summary>
            [Serializable]
            public class ForcedAi
            {
                public int Team;
                public bool IsForced;
                public bool ForceMode;
                /// <summary>Superhuman until chosen, as the settings window shows it.</summary>
                public AiDifficulty Difficulty = AiDifficulty.Superhuman;

                public ForcedAi(int team, bool isForced)
                {
                    Team = team;
                    IsForced = isForced;
                }
            }

            [Serializable]
            public class ForcedPartnership
            {
                public int Team;
                public ForcedPartnershipSetting Partnership;

                public ForcedPartnership(int team, ForcedPartnershipSetting partnership)
                {
                    Team = team;
                    Partnership = partnership;
                }
            }

            /// <summary>
            /// A building the team may not build, at one upgrade level.
            /// </summary>
            [Serializable]
            public class BannedBuilding
            {
                public int Team;
                public AdventureMapEntities Building;
                public int Level;

                public BannedBuilding(int team, AdventureMapEntities building, int level)
                {
                    Team = team;
                    Building = building;
                    Level = level;
                }
            }

            [Serializable]
            public class BannedCommander
            {
                public int Team;
                public CommanderReference Reference;

                public BannedCommander(int team, CommanderReference reference)
                {
                    Team = team;
                    Reference = reference;
                }
            }

            [Serializable]
            public class BannedResearchEntry
            {
                public int Team;
                public ResearchTypes Research;

                public BannedResearchEntry(int team, ResearchTypes research)
                {
                    Team = team;
                    Research = research;
                }
            }

            [Serializable]
            public class BannedSkill
            {
                public int Team;
                public SkillTypes Skill;

                public BannedSkill(int team, SkillTypes skill)
                {
                    Team = team;
                    Skill = skill;
                }
            }

            /// <summary>
            /// A way for a team to lose the map; Commander names the commander the condition is
            /// about, when its type needs one.
            /// </summary>
            [Serializable]
            public class LoseCondition
            {
                public LoseConditionType Type;
                public CommanderReference Commander;
                public int Team;
            }
        }
    }
}
