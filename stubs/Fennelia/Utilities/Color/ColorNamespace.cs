// Stand-in for the maker's framework colour helpers namespace; the callers only name it in a using alias, so it holds nothing.
namespace Fennelia.Utilities.Color
{
    internal static class ColorNamespace
    {
    }
}
