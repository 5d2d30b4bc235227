// Stand-in for Unity's IPointerExitHandler: a component implementing it receives that UI event.
namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
