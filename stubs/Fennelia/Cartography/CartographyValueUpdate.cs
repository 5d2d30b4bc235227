// Replacement for the maker's framework tile value change: the tile it writes and whether it blocks movement.
using System;
using Unity.Mathematics;

namespace Fennelia.Cartography
{
    [Serializable]
    public struct CartographyValueUpdate
    {
        public int2 position;
        /// <summary>The change makes the tile block movement.</summary>
        public bool isBlocking;
    }
}
