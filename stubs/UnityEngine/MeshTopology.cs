// Stand-in for UnityEngine's MeshTopology: how a mesh's indices would be drawn (not kept).
namespace UnityEngine
{
    public enum MeshTopology
    {
        Triangles = 0,
        Lines = 3
    }
}
