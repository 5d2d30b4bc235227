// Replacement for the maker's framework clock: reads the engine's Time.
namespace Fennelia.Utilities
{
    public class UnityTime : ITime
    {
        public float DeltaTime => UnityEngine.Time.deltaTime;
    }
}
