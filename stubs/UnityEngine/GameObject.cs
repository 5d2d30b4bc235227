// Stand-in for UnityEngine's GameObject: a named node with a Transform, components and an active flag.
namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine.SceneManagement;

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal int SceneHandle;

        /// <summary>A prefab asset (a blank "prefab" reference): active itself, but never active in a hierarchy.</summary>
        internal bool IsAsset;
        private bool _activeSelf = true;

        public GameObject(string name) : this(name, Type.EmptyTypes)
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            SceneHandle = SceneManager.CurrentHandle;
            Transform transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.AttachTo(this);
            Components.Add(transform);
            EngineHost.Register(this);
            foreach (Type type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                {
                    AddComponent(type);
                }
            }
        }

        public Transform transform
        {
            get { return (Transform)Components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any int is stored here. Unity accepts only layers 0 to 31 and logs an error for any
        /// other value.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Any string is stored here, while Unity throws when a tag that is not defined in the
        /// project is assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform current = transform;
                while (true)
                {
                    if (!current.gameObject._activeSelf)
                    {
                        return false;
                    }
                    if (current.parent == null)
                    {
                        return !current.gameObject.IsAsset && !IsDestroyed;
                    }
                    current = current.parent;
                }
            }
        }

        public Scene scene
        {
            get { return new Scene(transform.root.gameObject.SceneHandle); }
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public void SetActive(bool value)
        {
            // A destroyed object is ignored here, while Unity throws a MissingReferenceException
            // when SetActive is called on one.
            if (_activeSelf == value || IsDestroyed)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            bool isActive = activeInHierarchy;
            if (wasActive != isActive)
            {
                EngineHost.OnHierarchyActiveChanged(this, isActive);
            }
        }

        internal void SetActiveSilently(bool value)
        {
            _activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return EngineHost.AddComponent(this, componentType);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in Components)
            {
                if (type.IsInstanceOfType(component) && !component.IsDestroyed)
                {
                    return component;
                }
            }
            return null;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T[] GetComponents<T>()
        {
            return Components.Where(c => !c.IsDestroyed).OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            return EnumerateSubtree(this, includeInactive)
                .SelectMany(g => g.Components)
                .FirstOrDefault(c => type.IsInstanceOfType(c) && !c.IsDestroyed);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return EnumerateSubtree(this, includeInactive)
                .SelectMany(g => g.Components)
                .Where(c => !c.IsDestroyed)
                .OfType<T>()
                .ToArray();
        }

        public T GetComponentInParent<T>()
        {
            return GetComponentInParent<T>(false);
        }

        public T GetComponentInParent<T>(bool includeInactive)
        {
            return GetComponentsInParent<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            List<T> results = new List<T>();
            for (Transform current = transform; current != null; current = current.parent)
            {
                GameObject owner = current.gameObject;
                if (includeInactive || owner.activeInHierarchy)
                {
                    results.AddRange(owner.Components.Where(c => !c.IsDestroyed).OfType<T>());
                }
            }
            return results.ToArray();
        }

        public static GameObject Find(string name)
        {
            // This matches the name exactly. Unity also reads a name that contains '/' as a path
            // through the hierarchy.
            return EngineHost.AllGameObjects.FirstOrDefault(g => !g.IsDestroyed && g.activeInHierarchy && g.name == name);
        }

        internal static IEnumerable<GameObject> EnumerateSubtree(GameObject root, bool includeInactive)
        {
            if (root.IsDestroyed || (!includeInactive && !root.activeInHierarchy))
            {
                yield break;
            }
            yield return root;
            foreach (Transform child in root.transform.Children.ToArray())
            {
                foreach (GameObject descendant in EnumerateSubtree(child.gameObject, includeInactive))
                {
                    yield return descendant;
                }
            }
        }
    }
}
