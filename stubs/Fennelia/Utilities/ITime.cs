// Replacement for the maker's framework clock interface.
namespace Fennelia.Utilities
{
    public interface ITime
    {
        float Time { get; }
        float DeltaTime { get; }
        float UnscaledDeltaTime { get; }
        int FrameCount { get; }
    }
}
