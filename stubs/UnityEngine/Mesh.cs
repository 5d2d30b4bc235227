// Stand-in for UnityEngine's Mesh: holds vertices and indices; uploads and draws nothing.
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        private int[] _indices = new int[0];

        public Vector3[] vertices { get; set; } = new Vector3[0];

        public void SetIndices(int[] indices, MeshTopology topology, int submesh)
        {
            _indices = indices;
        }
    }
}
