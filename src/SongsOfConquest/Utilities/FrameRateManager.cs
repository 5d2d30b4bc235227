// Stand-in for the game's frame-rate limiter: the host runs a fixed time step, so there is nothing to limit.
namespace SongsOfConquest.Utilities
{
    public class FrameRateManager : IFrameRateManager
    {
    }
}
