// Stand-in for UnityEngine's MeshFilter: holds the mesh of its GameObject.
namespace UnityEngine
{
    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }
}
