// Replacement for the maker's framework theme visuals interface: name and content profile of a theme.
using SongsOfConquest.Client.Settings;

namespace Fennelia.Cartography
{
    public interface IThemeVisualManifest
    {
        string NameKey { get; }
        ContentProfileType ContentProfile { get; }
    }
}
