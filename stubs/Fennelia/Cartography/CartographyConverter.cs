// Replacement for the maker's framework tile/world converter: square tiles of one world unit on the flat ground y = 0.
using System.Collections.Generic;
using SongsOfConquest.Common.Map;
using Unity.Mathematics;
using UnityEngine;
using Zenject;

namespace Fennelia.Cartography
{
    /// <summary>
    /// Tile (x, y) covers world x in [x, x + 1) and z in [y, y + 1) on the ground plane y = 0;
    /// its centre is (x + 0.5, 0, y + 0.5). Raycast hits only tiles of the current map when a
    /// map provider is bound.
    /// </summary>
    public class CartographyConverter : ICartographyConverter
    {
        public const float TileSize = 1f;

        [InjectOptional]
        private IMapProvider _mapProvider;

        public float3 PointToWorld(int2 point)
        {
            return PointToWorld(new float2(point.x, point.y));
        }

        public float3 PointToWorld(float2 point)
        {
            return new float3((point.x + 0.5f) * TileSize, 0f, (point.y + 0.5f) * TileSize);
        }

        public int2[] PointsInCircle(int2 center, float radius)
        {
            var points = new List<int2>();
            int reach = (int)math.floor(math.max(0f, radius));
            float radiusSquared = radius * radius;
            for (int dy = -reach; dy <= reach; dy++)
            {
                for (int dx = -reach; dx <= reach; dx++)
                {
                    if (dx * dx + dy * dy <= radiusSquared)
                    {
                        points.Add(new int2(center.x + dx, center.y + dy));
                    }
                }
            }

            if (points.Count == 0)
            {
                points.Add(center);
            }

            return points.ToArray();
        }

        public bool Raycast(Ray ray, out int2 point, out float3 worldPoint)
        {
            point = default;
            worldPoint = default;

            Vector3 direction = ray.direction;
            if (Mathf.Abs(direction.y) < 1e-6f)
            {
                return false;
            }

            float distance = -ray.origin.y / direction.y;
            if (distance < 0f)
            {
                return false;
            }

            Vector3 hit = ray.GetPoint(distance);
            worldPoint = new float3(hit.x, 0f, hit.z);
            point = new int2(Mathf.FloorToInt(hit.x / TileSize), Mathf.FloorToInt(hit.z / TileSize));

            MapFormat map = _mapProvider?.GetMap();
            return map == null || map.IsPointWithinMap(new Vector2Int(point.x, point.y));
        }
    }
}
