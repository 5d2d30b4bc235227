// Stand-in for Unity's IPointerClickHandler: a component implementing it receives that UI event.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
