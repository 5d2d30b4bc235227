// Replacement for the maker's framework cartography visuals interface: themes and custom types.
namespace Fennelia.Cartography
{
    public interface ICartographyVisualManifest
    {
        IThemeVisualManifest[] AllThemes { get; }
        CustomTypeVisual[] CustomTypes { get; }
        IThemeVisualManifest GetTheme(int index);
    }
}
