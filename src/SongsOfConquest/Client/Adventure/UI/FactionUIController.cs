// Stand-in for the game's faction styling of an element: holds the faction index; draws nothing.
namespace SongsOfConquest.Client.Adventure.UI
{
    using UnityEngine;

    /// <summary>
    /// Styles an element after a faction (its emblem and frame).
    /// </summary>
    public class FactionUIController : MonoBehaviour
    {
        /// <summary>The faction shown; 99 is the random faction.</summary>
        public int FactionIndex { get; private set; }

        public void SetFaction(int factionIndex)
        {
            FactionIndex = factionIndex;
        }
    }
}
