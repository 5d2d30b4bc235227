// Stand-in for UnityEngine's MeshTopology: how a mesh's indices would be drawn (held only).
namespace UnityEngine
{
    public enum MeshTopology
    {
        Triangles = 0,
        Quads = 2,
        Lines = 3,
        LineStrip = 4,
        Points = 5
    }
}
