// Replacement for the maker's framework reference to an effect brush by its index (0 is none).
using System;

namespace Fennelia.Cartography
{
    [Serializable]
    public struct CartographyEffectReference
    {
        public byte value;
    }
}
