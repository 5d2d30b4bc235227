// Replacement for the maker's framework marker of which program part installs the cartography services.
namespace Fennelia.Cartography
{
    public enum BindingLocation
    {
        LevelEditor,
    }
}
