// Replacement for the maker's framework decoration entry of a theme.
namespace Fennelia.Cartography
{
    public class CartographyDecoration
    {
        public bool ShowInEditor { get; set; }
    }
}
