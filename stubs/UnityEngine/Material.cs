// Stand-in for UnityEngine's Material: holds its colour and main texture; renders nothing.
namespace UnityEngine
{
    public class Material : Object
    {
        /// <summary>A blank material, the value a blank serialized reference gets.</summary>
        internal Material()
        {
        }

        public Material(Shader shader)
        {
        }

        public Color color { get; set; } = Color.white;

        public Texture mainTexture { get; set; }
    }
}
