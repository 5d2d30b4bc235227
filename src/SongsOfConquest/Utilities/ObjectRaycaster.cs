// Stand-in for the game's object raycaster: objects have no colliders here, so the ray is taken to the ground tile.
namespace SongsOfConquest.Utilities
{
    using Fennelia.Cartography;
    using Unity.Mathematics;
    using UnityEngine;

    public class ObjectRaycaster : IObjectRaycaster
    {
        public bool RaycastPoint(Ray ray, ICartographyConverter converter, out Vector2Int point)
        {
            if (converter != null && converter.Raycast(ray, out int2 tile, out _))
            {
                point = new Vector2Int(tile.x, tile.y);
                return true;
            }

            point = default;
            return false;
        }
    }
}
