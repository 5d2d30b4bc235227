using UnityEngine;
namespace SongsOfConquest.LevelEditor.MapFilters
{
    /// <summary>
    /// Shared mesh building for the map filter overlays.
    /// </summary>
    public static class MapFilterUtilities
    {
        /// <summary>
        /// A flat quad at height origin.y whose corner is origin and which spans size.x along the
        /// world X axis and size.y along the world Z axis. Its vertices run counter-clockwise from
        /// the origin corner, so texel (0, 0) of an overlay texture lies at the origin.
        /// </summary>
        public static Mesh CreateMesh(Vector3 origin, Vector2 size)
        {
            Mesh mesh = new Mesh();
            mesh.vertices = new[]
            {
                origin,
                origin + new Vector3(0, 0, size.y),
                origin + new Vector3(size.x, 0, size.y),
                origin + new Vector3(size.x, 0, 0),
            };
            mesh.SetIndices(new[] { 0, 1, 2, 0, 2, 3 }, MeshTopology.Triangles, 0);
            return mesh;
        }
    }
}
