// Stand-in for Unity's UI LayoutElement: holds the element's size hints (-1 = not set), lays out nothing.
namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class LayoutElement : UIBehaviour
    {
        [SerializeField]
        private float _minHeight = -1f;

        public float minHeight
        {
            get { return _minHeight; }
            set { _minHeight = value; }
        }
    }
}
