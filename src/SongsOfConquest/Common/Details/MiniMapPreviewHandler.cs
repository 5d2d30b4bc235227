// Stand-in for the minimap preview: it keeps the starting locations and their colours; nothing is drawn.
namespace SongsOfConquest.Common.Details
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Shows a map's starting locations over its minimap in the team colours.
    /// </summary>
    public class MiniMapPreviewHandler : MonoBehaviour
    {
        public IReadOnlyList<MiniMapPreviewStartingLocation> StartingLocations { get; private set; } = new List<MiniMapPreviewStartingLocation>();

        public IReadOnlyList<int> TeamColors { get; private set; } = new List<int>();

        public Vector2Int MapSize { get; private set; }

        public void Refresh(List<MiniMapPreviewStartingLocation> startingLocations, Vector2Int mapSize, List<int> teamColors, bool animate = true)
        {
            StartingLocations = startingLocations ?? new List<MiniMapPreviewStartingLocation>();
            MapSize = mapSize;
            TeamColors = teamColors ?? new List<int>();
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
