// Stand-in for UnityEngine's TextureFormat: the pixel format a texture was created with (pixels are always kept as Color).
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }
}
