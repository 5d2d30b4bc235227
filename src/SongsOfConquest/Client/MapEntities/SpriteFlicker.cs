// Stand-in for the game's sprite flicker effect: keeps the colour it is given; animates nothing.
namespace SongsOfConquest.Client.MapEntities
{
    using UnityEngine;

    /// <summary>
    /// Flickers a sprite's alpha around a base colour.
    /// </summary>
    public class SpriteFlicker : MonoBehaviour
    {
        public Color Color { get; private set; } = Color.white;

        /// <summary>
        /// The colour the flicker uses from now on; the delay only matters for the animation.
        /// </summary>
        public void SetColorDelayed(Color color, float delay)
        {
            Color = color;
        }
    }
}
