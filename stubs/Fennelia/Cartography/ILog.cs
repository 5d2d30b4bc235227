// Replacement for the maker's framework log interface (in this namespace, where its callers find it).
namespace Fennelia.Cartography
{
    public interface ILog
    {
        void Info(string message, LogCategory category);
        void Warning(string message, LogCategory category);
    }
}
