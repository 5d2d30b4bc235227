namespace SongsOfConquest.Utilities
{
    /// <summary>
    /// Limits the frame rate while nothing moves (stand-in: the host sets the frame rate).
    /// </summary>
    public interface IFrameRateManager
    {
    }
}
