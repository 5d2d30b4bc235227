// Stand-in for UnityEngine's Sprite: a region of a texture (drawn nowhere).
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        /// <summary>A blank sprite over a 2x2 texture, the value a blank serialized reference gets.</summary>
        internal Sprite()
        {
            texture = new Texture2D();
            rect = new Rect(0f, 0f, 2f, 2f);
            pivot = new Vector2(1f, 1f);
        }

        public Texture2D texture { get; private set; }

        public Rect rect { get; private set; }

        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite
            {
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height)
            };
        }
    }
}
