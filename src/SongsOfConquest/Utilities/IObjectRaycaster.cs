namespace SongsOfConquest.Utilities
{
    using Fennelia.Cartography;
    using UnityEngine;

    /// <summary>
    /// Finds the map tile under a ray.
    /// </summary>
    public interface IObjectRaycaster
    {
        bool RaycastPoint(Ray ray, ICartographyConverter converter, out Vector2Int point);
    }
}
