// Stand-in for Unity's IPointerEnterHandler: marks a component that takes pointer-enter events (no event system sends them here).
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler : IEventSystemHandler
    {
    }
}
