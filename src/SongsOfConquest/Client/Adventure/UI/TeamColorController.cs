// Stand-in for the game's team colour tinting: holds the colour index; tints nothing.
namespace SongsOfConquest.Client.Adventure.UI
{
    using UnityEngine;

    /// <summary>
    /// Tints an element and its children in a team colour.
    /// </summary>
    public class TeamColorController : MonoBehaviour
    {
        /// <summary>The team colour index (see TeamColorExtensions.GetTeamColorIndex).</summary>
        public int Color { get; set; }
    }
}
