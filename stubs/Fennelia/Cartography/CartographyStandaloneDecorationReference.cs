// Replacement for the maker's framework reference to a standalone decoration brush by its index (0 is none).
using System;

namespace Fennelia.Cartography
{
    [Serializable]
    public struct CartographyStandaloneDecorationReference
    {
        public byte value;
    }
}
