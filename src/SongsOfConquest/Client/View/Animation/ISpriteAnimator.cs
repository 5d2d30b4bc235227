// Stand-in for the game's sprite animator interface: the art of a unit prefab; only its facing is kept.
namespace SongsOfConquest.Client.View.Animation
{
    /// <summary>
    /// Plays the sprite animations of a unit's art.
    /// </summary>
    public interface ISpriteAnimator
    {
        /// <summary>Whether the sprites are mirrored horizontally.</summary>
        bool FlipX { get; set; }
    }
}
