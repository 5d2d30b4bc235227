// Stand-in for UnityEngine's Texture: the sampling settings of an image (only held).
namespace UnityEngine
{
    public class Texture : Object
    {
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
    }
}
