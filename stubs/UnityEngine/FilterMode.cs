// Stand-in for UnityEngine's FilterMode: how a texture would be sampled (held only).
namespace UnityEngine
{
    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1
    }
}
