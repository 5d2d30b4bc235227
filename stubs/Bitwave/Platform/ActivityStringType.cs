// Replacement for the maker's platform layer activity text kinds.
namespace Bitwave.Platform
{
    public enum ActivityStringType
    {
        Localized,
    }
}
