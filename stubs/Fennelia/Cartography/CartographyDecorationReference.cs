// Replacement for the maker's framework reference to a decoration brush by its index (0 is none).
using System;

namespace Fennelia.Cartography
{
    [Serializable]
    public struct CartographyDecorationReference
    {
        public byte value;
    }
}
