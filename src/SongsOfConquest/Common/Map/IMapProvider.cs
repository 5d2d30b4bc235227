using System;

namespace SongsOfConquest.Common.Map
{
    /// <summary>
    /// Holds the map currently worked on.
    /// </summary>
    public interface IMapProvider
    {
        /// <summary>
        /// Raised when ReplaceMap swaps in another map, unless it was asked to be silent.
        /// </summary>
        Action OnMapReplaced { get; set; }

        MapFormat GetMap();
        void ReplaceMap(MapFormat map, bool silent);
    }
}
