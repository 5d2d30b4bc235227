// Replacement for the maker's framework cartography manifest interface: brush counts and flags.
namespace Fennelia.Cartography
{
    public interface ICartographyManifest
    {
        int decorationBrushesCount { get; }
        int effectBrushCount { get; }
        int standaloneDecorationBrushesCount { get; }
        int roadBrushesCount { get; }

        ICartographyThemeManifest GetTheme(int index);
        CartographyBrush GetEffectBrush(int index);
        CartographyBrush GetStandaloneDecorationBrush(int index);
        CartographyBrush GetBridgeBrush(int index);
    }
}
