// Stand-in for UnityEngine's Mesh: holds its vertices; uploads and draws nothing.
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];

        public void SetIndices(int[] indices, MeshTopology topology, int submesh)
        {
        }
    }
}
