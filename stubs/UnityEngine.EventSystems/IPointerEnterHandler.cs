// Stand-in for Unity's IPointerEnterHandler: a component implementing it receives that UI event.
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
