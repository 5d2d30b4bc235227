using System.Collections.Generic;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Adventure.Map
{
    /// <summary>
    /// What an adventure map says about its players.
    /// </summary>
    public static class AdventureMapFormatExtensions
    {
        /// <summary>
        /// A team's starting point: the team and the commander it starts with.
        /// </summary>
        public struct AdventureSpawnPointEntry
        {
            public int teamId;
            public CommanderReference commander;
        }

        /// <summary>
        /// One entry for each commander spawn point that stands on a starting team's entity: an
        /// entity with a commander spawn point component whose claimable data names a starting
        /// team. Entities of blueprints that no longer exist are skipped.
        /// </summary>
        public static List<AdventureSpawnPointEntry> GetAdventureSpawnPoints(this MapFormat map, IObjectSerializer objectSerializer, IMapEntityManifestRetriever manifestRetriever)
        {
            List<AdventureSpawnPointEntry> entries = new List<AdventureSpawnPointEntry>();

            foreach (MapEntityFormat format in map.Contents.MapEntities)
            {
                if (!manifestRetriever.Adventure.ContainsBlueprint(format.Id))
                {
                    continue;
                }

                IMapEntityBlueprint blueprint = manifestRetriever.GetAdventureBlueprint((AdventureMapEntities)format.Id);

                var spawnpointData = blueprint.TryCreateOverridableData<CommanderSpawnpointComponent, CommanderSpawnpointComponentOverridableData>();
                var claimableData = blueprint.TryCreateOverridableData<ClaimableComponent, ClaimableComponentOverridableData>();

                if (spawnpointData == null || claimableData == null)
                {
                    continue;
                }

                format.PopulateOverridableData(objectSerializer, spawnpointData);
                format.PopulateOverridableData(objectSerializer, claimableData);

                if (claimableData.StartingTeam.Team == StartingTeamType.None)
                {
                    continue;
                }

                entries.Add(new AdventureSpawnPointEntry
                {
                    teamId = claimableData.StartingTeam.Team.GetTeamId(),
                    commander = spawnpointData.Commander
                });
            }

            return entries;
        }
    }
}
