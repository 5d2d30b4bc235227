// Stand-in for UnityEngine's Material: holds its shader, colour and main texture; renders nothing.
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
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            mainTexture = source.mainTexture;
            name = source.name;
        }

        public Shader shader { get; set; }

        public Color color { get; set; } = Color.white;

        public Texture mainTexture { get; set; }
    }
}
