// Replacement for the maker's framework theme manifest interface: the decorations of one theme.
namespace Fennelia.Cartography
{
    public interface ICartographyThemeManifest
    {
        CartographyDecoration GetDecoration(int index);
    }
}
