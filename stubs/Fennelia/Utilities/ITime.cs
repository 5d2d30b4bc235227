// Replacement for the maker's framework clock interface.
namespace Fennelia.Utilities
{
    public interface ITime
    {
        float DeltaTime { get; }
    }
}
