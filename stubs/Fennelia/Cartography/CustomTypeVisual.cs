// Replacement for the maker's framework custom tile type visuals entry.
namespace Fennelia.Cartography
{
    public class CustomTypeVisual
    {
        public string SpecialEffectKey;
    }
}
