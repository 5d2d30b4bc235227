// Stand-in for Unity's IPointerExitHandler: marks a component that takes pointer-exit events (no event system sends them here).
namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler : IEventSystemHandler
    {
    }
}
