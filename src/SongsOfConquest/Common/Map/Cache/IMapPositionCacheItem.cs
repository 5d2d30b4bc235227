using UnityEngine;

namespace SongsOfConquest.Common.Map.Cache
{
    /// <summary>
    /// A value kept for each tile of the map.
    /// </summary>
    public interface IMapPositionCacheItem<T>
    {
        T GetValue(Vector2Int point);
    }
}
