// Replacement for the maker's framework cartography facade interface.
using System;
using Fennelia.Utilities;
using UnityEngine;

namespace Fennelia.Cartography
{
    public interface ICartographyFacade
    {
        ICartographyMap Map { get; }

        /// <summary>Raised when the whole map was rebuilt (another map, or Reload).</summary>
        Action OnRebuilt { get; set; }

        /// <summary>Raised when tiles of the map changed.</summary>
        Action OnUpdated { get; set; }

        void Reload();
        Async ForceUpdate();

        /// <summary>A texture of one pixel per tile, coloured from the tile layers.</summary>
        Texture2D GenerateMinimap();
    }
}
