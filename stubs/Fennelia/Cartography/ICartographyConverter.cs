// Replacement for the maker's framework tile/world converter interface.
using Unity.Mathematics;
using UnityEngine;

namespace Fennelia.Cartography
{
    public interface ICartographyConverter
    {
        /// <summary>World position of the centre of a tile.</summary>
        float3 PointToWorld(int2 point);

        /// <summary>World position of a point given in tile units (a fractional tile position); tile (x, y) is centred on (x + 0.5, y + 0.5).</summary>
        float3 PointToWorld(float2 point);

        /// <summary>Every tile whose centre lies within radius tiles of the centre tile (radius 0 is the tile itself).</summary>
        int2[] PointsInCircle(int2 center, float radius);

        /// <summary>Tile hit by the ray on the ground; false when the ray misses the ground or the current map.</summary>
        bool Raycast(Ray ray, out int2 point, out float3 worldPoint);
    }
}
