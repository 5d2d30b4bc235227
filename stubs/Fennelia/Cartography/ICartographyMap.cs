// Replacement for the maker's framework per-layer map access interface.
using UnityEngine;

namespace Fennelia.Cartography
{
    /// <summary>
    /// The tile layers of the current map. Writes take effect on the map at once and are
    /// announced by Apply.
    /// </summary>
    public interface ICartographyMap
    {
        int Width { get; }
        int Height { get; }

        byte GetTheme(Vector2Int point);
        byte GetType(Vector2Int point);
        byte GetElevation(Vector2Int point);
        byte GetDecoration(Vector2Int point);
        byte GetEffect(Vector2Int point);
        byte GetWater(Vector2Int point);
        byte GetStandaloneDecoration(Vector2Int point);
        byte GetVariation(Vector2Int point);
        byte GetRoad(Vector2Int point);

        void SetTheme(Vector2Int point, byte value);
        void SetType(Vector2Int point, byte value);
        void SetElevation(Vector2Int point, byte value);
        void SetDecoration(Vector2Int point, byte value);
        void SetEffect(Vector2Int point, byte value);
        void SetWater(Vector2Int point, byte value);
        void SetStandaloneDecoration(Vector2Int point, byte value);
        void SetVariation(Vector2Int point, byte value);
        void SetRoad(Vector2Int point, byte value);

        void Apply(bool notify);
    }
}
