// Stand-in for Unity's IPointerClickHandler: marks a component that takes pointer clicks (no event system sends them here).
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
    }
}
