// Stand-in for UnityEngine's TextureWrapMode: how a texture would wrap (held only).
namespace UnityEngine
{
    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }
}
