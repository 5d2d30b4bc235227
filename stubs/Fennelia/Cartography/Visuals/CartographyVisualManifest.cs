// Replacement for the maker's framework cartography visuals: themes and custom types from the shipped cartography data.
using System;
using System.Linq;
using SongsOfConquest.Client.Settings;

namespace Fennelia.Cartography.Visuals
{
    public class CartographyVisualManifest : ICartographyVisualManifest
    {
        public IThemeVisualManifest[] AllThemes { get; }
        public CustomTypeVisual[] CustomTypes { get; }

        public CartographyVisualManifest(CartographyData data)
        {
            AllThemes = data.themes.Select(theme => (IThemeVisualManifest)new ThemeVisual(theme)).ToArray();
            CustomTypes = data.customTypes.Select(type => new CustomTypeVisual { SpecialEffectKey = type.specialEffectKey ?? string.Empty }).ToArray();
        }

        public IThemeVisualManifest GetTheme(int index)
        {
            return AllThemes[index];
        }

        private class ThemeVisual : IThemeVisualManifest
        {
            public string NameKey { get; }
            public ContentProfileType ContentProfile { get; }

            public ThemeVisual(CartographyData.Theme theme)
            {
                NameKey = theme.nameKey ?? theme.name;
                ContentProfile = Enum.TryParse(theme.contentProfile, out ContentProfileType profile) ? profile : ContentProfileType.Released;
            }
        }
    }
}
