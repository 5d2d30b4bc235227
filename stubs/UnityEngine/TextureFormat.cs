// Stand-in for UnityEngine's TextureFormat: the pixel format a texture was created with (pixels are always kept as Color).
namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }
}
