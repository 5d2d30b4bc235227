// Stand-in for Unity's UI LayoutGroup: the base of the layout groups; lays out nothing.
namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public abstract class LayoutGroup : UIBehaviour
    {
    }
}
