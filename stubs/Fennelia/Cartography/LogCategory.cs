// Replacement for the maker's framework log categories.
namespace Fennelia.Cartography
{
    public enum LogCategory
    {
        Faulty,
    }
}
