// Stand-in for Unity's EventSystem: no UI is laid out or drawn, so the host says which UI objects are under the pointer.
namespace UnityEngine.EventSystems
{
    using System.Collections.Generic;

    /// <summary>
    /// Host API: <c>EventSystem.current.SetPointerOver(params GameObject[] objects)</c> tells which UI
    /// objects lie under the pointer, topmost first (none: the pointer is over the world). Until it
    /// is called again, <see cref="IsPointerOverGameObject()"/> is true when one of them is active,
    /// and <see cref="RaycastAll"/> returns the active ones in that order.
    /// <see cref="current"/> is the last enabled EventSystem; when the scene has none, one is made
    /// (kept across scene loads).
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        private static EventSystem _current;

        private readonly List<GameObject> _pointerOver = new List<GameObject>();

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

        /// <summary>The selected UI object (set by SetSelectedGameObject).</summary>
        public GameObject currentSelectedGameObject { get; private set; }

        /// <summary>Host side: the UI objects under the pointer, topmost first.</summary>
        public void SetPointerOver(params GameObject[] objects)
        {
            _pointerOver.Clear();
            if (objects != null)
            {
                _pointerOver.AddRange(objects);
            }
        }

        public bool IsPointerOverGameObject()
        {
            foreach (GameObject gameObject in _pointerOver)
            {
                if (gameObject != null && gameObject.activeInHierarchy)
                {
                    return true;
                }
            }
            return false;
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (GameObject gameObject in _pointerOver)
            {
                if (gameObject != null && gameObject.activeInHierarchy)
                {
                    raycastResults.Add(new RaycastResult
                    {
                        gameObject = gameObject,
                        index = raycastResults.Count,
                        screenPosition = eventData.position,
                    });
                }
            }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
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
