// Stand-in for UnityEngine's MeshRenderer: a Renderer for a mesh; draws nothing.
namespace UnityEngine
{
    public sealed class MeshRenderer : Renderer
    {
    }
}
