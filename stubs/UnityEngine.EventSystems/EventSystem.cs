// Stand-in for Unity's EventSystem: no UI is laid out or drawn, so the pointer is never over a UI object.
namespace UnityEngine.EventSystems
{
    using System.Collections.Generic;

    /// <summary>
    /// <see cref="IsPointerOverGameObject()"/> is always false and <see cref="RaycastAll"/> finds nothing.
    /// <see cref="current"/> is the last enabled EventSystem; when the scene has none, one is made
    /// (kept across scene loads).
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        private static EventSystem _current;

        public static EventSystem current
        {
            get
            {
                if (_current == null)
                {
                    var gameObject = new GameObject("EventSystem");
                    DontDestroyOnLoad(gameObject);
                    _current = gameObject.AddComponent<EventSystem>();
                }
                return _current;
            }
        }

        public bool IsPointerOverGameObject()
        {
            return false;
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
        }

        public void SetSelectedGameObject(GameObject selected)
        {
        }

        private void OnEnable()
        {
            _current = this;
        }

        private void OnDisable()
        {
            if (_current == this)
            {
                _current = null;
            }
        }
    }
}
