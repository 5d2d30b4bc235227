// Replacement for the maker's framework clock: reads the engine's Time.
namespace Fennelia.Utilities
{
    public class UnityTime : ITime
    {
        public float Time => UnityEngine.Time.time;
        public float DeltaTime => UnityEngine.Time.deltaTime;
        public float UnscaledDeltaTime => UnityEngine.Time.unscaledDeltaTime;
        public int FrameCount => UnityEngine.Time.frameCount;
    }
}
