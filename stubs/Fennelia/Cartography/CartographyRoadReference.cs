// Replacement for the maker's framework reference to a road brush by its index (0 is none).
using System;

namespace Fennelia.Cartography
{
    [Serializable]
    public struct CartographyRoadReference
    {
        public byte value;
    }
}
