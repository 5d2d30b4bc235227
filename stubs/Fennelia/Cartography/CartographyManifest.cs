// Replacement for the maker's framework cartography manifest: brush counts and flags from the shipped cartography data.
namespace Fennelia.Cartography
{
    public class CartographyManifest : ICartographyManifest
    {
        private readonly CartographyData _data;

        public CartographyManifest(CartographyData data)
        {
            _data = data;
        }

        public int decorationBrushesCount => CartographyData.BrushCount(_data.decorations);
        public int effectBrushCount => CartographyData.BrushCount(_data.effects);
        public int standaloneDecorationBrushesCount => CartographyData.BrushCount(_data.standaloneDecorations);
        public int roadBrushesCount => CartographyData.BrushCount(_data.roads);

        public ICartographyThemeManifest GetTheme(int index)
        {
            CartographyData.Theme theme = index >= 0 && index < _data.themes.Count ? _data.themes[index] : new CartographyData.Theme();
            return new ThemeManifest(_data, theme);
        }

        public CartographyBrush GetEffectBrush(int index) => ToBrush(CartographyData.GetBrush(_data.effects, index));
        public CartographyBrush GetStandaloneDecorationBrush(int index) => ToBrush(CartographyData.GetBrush(_data.standaloneDecorations, index));
        public CartographyBrush GetBridgeBrush(int index) => ToBrush(CartographyData.GetBrush(_data.bridges, index));

        private static CartographyBrush ToBrush(CartographyData.Brush brush)
        {
            return new CartographyBrush { hidden = brush.hidden };
        }

        private class ThemeManifest : ICartographyThemeManifest
        {
            private readonly CartographyData _data;
            private readonly CartographyData.Theme _theme;

            public ThemeManifest(CartographyData data, CartographyData.Theme theme)
            {
                _data = data;
                _theme = theme;
            }

            /// <summary>
            /// A decoration shows in the editor unless the brush is hidden or the theme hides it.
            /// </summary>
            public CartographyDecoration GetDecoration(int index)
            {
                CartographyData.Brush brush = CartographyData.GetBrush(_data.decorations, index);
                return new CartographyDecoration
                {
                    ShowInEditor = !brush.hidden && !_theme.hiddenDecorations.Contains(index),
                };
            }
        }
    }
}
