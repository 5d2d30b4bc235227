using System;
using UnityEngine;

namespace SongsOfConquest.Common.Map
{
    /// <summary>
    /// Reads and writes the tile layers of the current map one tile at a time. Writes are
    /// gathered until Apply, which tells the listeners which tiles changed.
    /// </summary>
    public interface IMapManager
    {
        /// <summary>
        /// Raised by Apply with every tile written since the previous Apply.
        /// </summary>
        event Action<Vector2Int[]> OnChanged;

        /// <summary>
        /// Raised by Apply with the tiles whose elevation was written since the previous Apply.
        /// </summary>
        event Action<Vector2Int[]> OnElevationChanged;

        byte GetType(Vector2Int point);
        byte GetCustomType(Vector2Int point);
        byte GetTheme(Vector2Int point);
        byte GetElevation(Vector2Int point);
        byte GetDecoration(Vector2Int point);
        byte GetEffect(Vector2Int point);
        byte GetStandaloneDecoration(Vector2Int point);
        byte GetRoad(Vector2Int point);
        byte GetBridge(Vector2Int point);
        byte GetWater(Vector2Int point);
        byte GetVariation(Vector2Int point);

        void SetType(Vector2Int point, byte value);
        void SetCustomType(Vector2Int point, byte value);
        void SetTheme(Vector2Int point, byte value);
        void SetElevation(Vector2Int point, byte value);
        void SetDecoration(Vector2Int point, byte value);
        void SetEffect(Vector2Int point, byte value);
        void SetStandaloneDecoration(Vector2Int point, byte value);
        void SetRoad(Vector2Int point, byte value);
        void SetBridge(Vector2Int point, byte value);
        void SetWater(Vector2Int point, byte value);

        /// <summary>
        /// Steps the variation of a tile by amount, wrapping within a byte.
        /// </summary>
        void AddToVariation(Vector2Int point, int amount);

        /// <summary>
        /// Hands the tiles written since the previous notifying Apply to the listeners. With
        /// notify false nothing is raised and the tiles wait for the next Apply(true).
        /// </summary>
        void Apply(bool notify);
    }
}
