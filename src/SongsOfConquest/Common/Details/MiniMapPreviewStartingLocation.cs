namespace SongsOfConquest.Common.Details
{
    using System.Collections.Generic;
    using SongsOfConquest.Common.Entities.Adventure;
    using SongsOfConquest.Common.Map;
    using UnityEngine;

    /// <summary>
    /// A starting town shown on the minimap preview: its tile and its team.
    /// </summary>
    public class MiniMapPreviewStartingLocation
    {
        public MiniMapPreviewStartingLocation(Vector2Int position, StartingTeamType team)
        {
            Position = position;
            Team = team;
        }

        public Vector2Int Position { get; }

        public StartingTeamType Team { get; }

        /// <summary>
        /// Every placed entity that is claimed by a starting team, with that team.
        /// </summary>
        public static List<MiniMapPreviewStartingLocation> ExtractStartingLocations(MapFormat map, IMapEntityManifestRetriever manifestRetriever, IObjectSerializer objectSerializer)
        {
            var result = new List<MiniMapPreviewStartingLocation>();
            if (map?.Contents?.MapEntities == null || manifestRetriever?.Adventure == null)
            {
                return result;
            }

            foreach (var format in map.Contents.MapEntities)
            {
                // Battle maps hold battle entities, which the adventure manifest lacks and which start no team.
                if (!manifestRetriever.Adventure.ContainsBlueprint(format.Id))
                {
                    continue;
                }

                var data = manifestRetriever.Adventure.GetBlueprint(format.Id).TryCreateOverridableData<ClaimableComponent, ClaimableComponentOverridableData>();
                if (data != null)
                {
                    format.PopulateOverridableData(objectSerializer, data);
                    if (data.StartingTeam != null && data.StartingTeam.Team != StartingTeamType.None)
                    {
                        result.Add(new MiniMapPreviewStartingLocation(new Vector2Int(format.X, format.Y), data.StartingTeam.Team));
                    }
                }
            }

            return result;
        }
    }
}
