// Stand-in for the maker's recording-support namespace; its caller imports it and calls nothing in it.
namespace Bitwave.RecordSupport
{
    internal static class RecordSupportNamespace
    {
    }
}
