// Stand-in for the game's commander portrait framing: places nothing, as no art is drawn.
namespace SongsOfConquest.Client.Adventure.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Frames commander portraits in the interface.
    /// </summary>
    public static class CommanderHUDPortrait
    {
        /// <summary>
        /// Fits a portrait into a small frame, centred on the commander's pivot offset.
        /// </summary>
        public static void SetupSmallPortrait(Image image, Vector2 pivotOffset)
        {
        }
    }
}
