// Stand-in for UnityEngine's Sprite: an image that is drawn nowhere.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        /// <summary>A blank sprite, the value a blank serialized reference gets.</summary>
        internal Sprite()
        {
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite();
        }
    }
}
