using UnityEngine;

namespace SongsOfConquest.Common.Map.Cache
{
    /// <summary>
    /// Which map entity occupies each tile, through its blocking or its interaction points.
    /// </summary>
    public interface IMapEntityMapCache
    {
        int Width { get; }
        int Height { get; }

        void SetMapSize(Vector2Int size);

        /// <summary>
        /// Id of the entity on the tile, or -1 for a free tile.
        /// </summary>
        int GetIdAt(Vector2Int point);

        bool IsInteractionPoint(Vector2Int point);
    }
}
