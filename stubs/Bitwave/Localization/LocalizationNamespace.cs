// Stand-in for the maker's localization namespace; its callers import it and call nothing in it (the game's own handler does the work).
namespace Bitwave.Localization
{
    internal static class LocalizationNamespace
    {
    }
}
