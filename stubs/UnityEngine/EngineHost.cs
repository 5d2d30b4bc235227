// Stand-in for the Unity engine's player loop: the host API that a start program drives, and the object lifecycle.
//
// Host API (the start program calls these; all static on UnityEngine.EngineHost):
//   void   EngineHost.Initialize(string dataFolder)  - starts a fresh world (destroys any objects left from an
//          earlier run; registered scene builders stay) and sets the data folder (created if missing) under which
//          Application.persistentDataPath (= dataFolder), Application.temporaryCachePath (= dataFolder/Cache)
//          and PlayerPrefs (dataFolder/PlayerPrefs.json) live; resets the clock and QuitRequested.
//   void   EngineHost.RunFrame(float deltaTime)        - one frame: advances Time, calls Start on behaviours
//          that have not started, Update, due MonoBehaviour.Invoke calls, LateUpdate, then destroys what Object.Destroy
//          queued, then performs a SceneManager.LoadScene asked for during the frame.
//   bool   EngineHost.QuitRequested                    - true once Application.Quit() was called.
//   string EngineHost.DataFolder                       - the folder given to Initialize.
//   GameObject EngineHost.CreatePrefab(name, types)    - a prefab asset carrying the given components.
// Scenes: SceneManager.RegisterScene(string name, System.Action builder) registers a builder that creates the
// scene's root objects in code; SceneManager.LoadScene(name) runs it (immediately when called outside
// RunFrame, at the end of the current frame when called inside it). While a builder runs, Awake/OnEnable are held
// back; afterwards the blank serialized references are filled and Awake/OnEnable run ordered by
// [DefaultExecutionOrder] (lower first, then creation order).
// Objects created before the first LoadScene belong to no scene: a load destroys them unless
// Object.DontDestroyOnLoad was called on them.
// Camera (see Camera.cs): Camera.main is the enabled camera tagged "MainCamera" (else the first enabled camera); it
// looks straight down at y=0, screen centre (960, 540) = camera x/z, 16 pixels per world unit, screen x ~ world x,
// screen y ~ world z. Screen is 1920x1080.
// Exceptions thrown by messages (Awake, Update...) are logged with Debug.LogException, as Unity does.
namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    public static class EngineHost
    {
        private static readonly Dictionary<Type, MessageSet> _messages = new Dictionary<Type, MessageSet>();
        private static readonly Dictionary<Type, int> _executionOrders = new Dictionary<Type, int>();
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<(Object target, float time)> _destroyQueue = new List<(Object target, float time)>();
        private static readonly List<(MonoBehaviour target, string methodName, float time)> _invokeQueue = new List<(MonoBehaviour target, string methodName, float time)>();

        internal static readonly List<GameObject> AllGameObjects = new List<GameObject>();

        /// <summary>True while a scene builder runs: Awake and OnEnable wait for the scene's awake pass.</summary>
        internal static bool DeferAwake;

        internal static bool InFrame;

        public static string DataFolder { get; private set; }

        public static bool QuitRequested { get; internal set; }

        public static void Initialize(string dataFolder)
        {
            foreach (GameObject root in AllGameObjects.Where(g => g.transform.parent == null).ToList())
            {
                DestroyNow(root);
            }
            _destroyQueue.Clear();
            _invokeQueue.Clear();
            SceneManagement.SceneManager.Reset();
            DataFolder = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(DataFolder);
            Directory.CreateDirectory(Application.temporaryCachePath);
            QuitRequested = false;
            Time.Reset();
            PlayerPrefs.Load();
        }

        /// <summary>A prefab asset as a scene's data references it: outside every scene, never active in a hierarchy.</summary>
        public static GameObject CreatePrefab(string name, params Type[] components)
        {
            GameObject prefab = new GameObject(name) { IsAsset = true, SceneHandle = SceneManagement.SceneManager.AssetHandle };
            foreach (Type type in components)
            {
                prefab.AddComponent(type);
            }
            return prefab;
        }

        public static void RunFrame(float deltaTime)
        {
            Time.Advance(deltaTime);
            InFrame = true;
            try
            {
                foreach (MonoBehaviour behaviour in SortedBehaviours())
                {
                    if (!behaviour.Started && behaviour.Awoken && !behaviour.IsDestroyed && behaviour.isActiveAndEnabled)
                    {
                        behaviour.Started = true;
                        Invoke(behaviour, GetMessages(behaviour.GetType()).Start);
                    }
                }
                foreach (MonoBehaviour behaviour in SortedBehaviours())
                {
                    if (behaviour.Started && !behaviour.IsDestroyed && behaviour.isActiveAndEnabled)
                    {
                        Invoke(behaviour, GetMessages(behaviour.GetType()).Update);
                    }
                }
                ProcessInvokeQueue();
                foreach (MonoBehaviour behaviour in SortedBehaviours())
                {
                    if (behaviour.Started && !behaviour.IsDestroyed && behaviour.isActiveAndEnabled)
                    {
                        Invoke(behaviour, GetMessages(behaviour.GetType()).LateUpdate);
                    }
                }
                ProcessDestroyQueue();
            }
            finally
            {
                InFrame = false;
            }
            SceneManagement.SceneManager.LoadPendingScene();
        }

        internal static void Register(GameObject gameObject)
        {
            AllGameObjects.Add(gameObject);
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            return AllGameObjects
                .Where(g => !g.IsDestroyed && (includeInactive || g.activeInHierarchy) && !g.transform.root.gameObject.IsAsset)
                .SelectMany(g => g.Components)
                .Where(c => !c.IsDestroyed && type.IsInstanceOfType(c))
                .Cast<Object>()
                .ToList();
        }

        internal static Component AddComponent(GameObject gameObject, Type componentType)
        {
            Component component = AttachComponent(gameObject, componentType, true, true);
            if (!DeferAwake && gameObject.activeInHierarchy)
            {
                foreach (MonoBehaviour behaviour in gameObject.Components.OfType<MonoBehaviour>().Where(b => !b.Awoken).ToList())
                {
                    AwakeAndEnable(behaviour);
                }
            }
            return component;
        }

        /// <summary>Creates a component on a GameObject (its required components first) without waking it.</summary>
        internal static Component AttachComponent(GameObject gameObject, Type componentType, bool enabled, bool addRequired)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return ReplaceTransform(gameObject, componentType);
            }
            foreach (RequireComponent require in addRequired ? componentType.GetCustomAttributes<RequireComponent>(true) : Enumerable.Empty<RequireComponent>())
            {
                if (require.m_Type0 != null && gameObject.GetComponent(require.m_Type0) == null)
                {
                    AttachComponent(gameObject, require.m_Type0, true, true);
                }
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.AttachTo(gameObject);
            gameObject.Components.Add(component);
            if (component is Behaviour behaviourComponent)
            {
                behaviourComponent.SetEnabledSilently(enabled);
            }
            if (component is MonoBehaviour behaviour)
            {
                _behaviours.Add(behaviour);
            }
            return component;
        }

        /// <summary>Wakes the behaviours of newly instantiated objects, in execution order, then hierarchy order.</summary>
        internal static void AwakeNew(List<GameObject> created)
        {
            AwakeInOrder(created.SelectMany(g => g.Components.OfType<MonoBehaviour>()));
        }

        private static Component ReplaceTransform(GameObject gameObject, Type transformType)
        {
            Transform old = gameObject.transform;
            if (transformType.IsInstanceOfType(old))
            {
                return old;
            }
            Transform replacement = (Transform)Activator.CreateInstance(transformType, true);
            replacement.AttachTo(gameObject);
            replacement.CopyPlacementFrom(old);
            Transform parent = old.parent;
            int siblingIndex = old.GetSiblingIndex();
            foreach (Transform child in old.Children.ToArray())
            {
                child.SetParent(replacement, false);
            }
            gameObject.Components[0] = replacement;
            old.IsDestroyed = true;
            if (parent != null)
            {
                parent.Children[siblingIndex] = replacement;
                replacement.SetParentDirect(parent);
            }
            return replacement;
        }

        /// <summary>Runs the awake pass over the behaviours that have not woken, in execution order.</summary>
        internal static void AwakePending()
        {
            AwakeInOrder(_behaviours);
        }

        private static void AwakeInOrder(IEnumerable<MonoBehaviour> behaviours)
        {
            foreach (MonoBehaviour behaviour in behaviours.OrderBy(b => GetExecutionOrder(b.GetType())).ToList())
            {
                if (!behaviour.Awoken && !behaviour.IsDestroyed && behaviour.gameObject.activeInHierarchy)
                {
                    AwakeAndEnable(behaviour);
                }
            }
        }

        internal static void OnHierarchyActiveChanged(GameObject root, bool isActive)
        {
            List<MonoBehaviour> affected = GameObject.EnumerateSubtree(root, true)
                .SelectMany(g => g.Components.OfType<MonoBehaviour>())
                .ToList();
            foreach (MonoBehaviour behaviour in affected)
            {
                if (behaviour.IsDestroyed)
                {
                    continue;
                }
                if (isActive)
                {
                    if (!behaviour.gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    if (!behaviour.Awoken)
                    {
                        if (!DeferAwake)
                        {
                            AwakeAndEnable(behaviour);
                        }
                    }
                    else if (behaviour.enabled)
                    {
                        SetEnabledCalled(behaviour, true);
                    }
                }
                else
                {
                    SetEnabledCalled(behaviour, false);
                }
            }
        }

        internal static void OnEnabledChanged(Behaviour changed)
        {
            if (!(changed is MonoBehaviour behaviour) || !behaviour.Awoken || behaviour.IsDestroyed || !behaviour.gameObject.activeInHierarchy)
            {
                return;
            }
            SetEnabledCalled(behaviour, behaviour.enabled);
        }

        /// <summary>Sends OnEnable or OnDisable when the behaviour's enabled message state changes to <paramref name="value"/>.</summary>
        private static void SetEnabledCalled(MonoBehaviour behaviour, bool value)
        {
            if (behaviour.EnabledCalled == value)
            {
                return;
            }
            behaviour.EnabledCalled = value;
            MessageSet messages = GetMessages(behaviour.GetType());
            Invoke(behaviour, value ? messages.OnEnable : messages.OnDisable);
        }

        internal static void QueueDestroy(Object target, float delay)
        {
            if (target.IsDestroyQueued && delay <= 0f)
            {
                return;
            }
            target.IsDestroyQueued = true;
            _destroyQueue.Add((target, Time.time + delay));
        }

        internal static void DestroyNow(Object target)
        {
            if (target.IsDestroyed)
            {
                return;
            }
            switch (target)
            {
                case GameObject gameObject:
                    DestroyGameObject(gameObject);
                    break;
                case Transform transform:
                    DestroyGameObject(transform.gameObject);
                    break;
                case Component component:
                    DestroyComponent(component);
                    break;
                default:
                    target.IsDestroyed = true;
                    if (target is ScriptableObject)
                    {
                        Invoke(target, GetMessages(target.GetType()).OnDisable);
                        Invoke(target, GetMessages(target.GetType()).OnDestroy);
                    }
                    break;
            }
        }

        private static void DestroyGameObject(GameObject gameObject)
        {
            if (gameObject.activeInHierarchy)
            {
                OnHierarchyActiveChanged(gameObject, false);
            }
            List<GameObject> subtree = GameObject.EnumerateSubtree(gameObject, true).ToList();
            foreach (GameObject member in subtree)
            {
                foreach (Component component in member.Components.ToArray())
                {
                    if (component is MonoBehaviour behaviour && !behaviour.IsDestroyed)
                    {
                        if (behaviour.Awoken)
                        {
                            Invoke(behaviour, GetMessages(behaviour.GetType()).OnDestroy);
                        }
                        _behaviours.Remove(behaviour);
                    }
                    component.IsDestroyed = true;
                }
            }
            Transform parent = gameObject.transform.parent;
            if (parent != null)
            {
                parent.Children.Remove(gameObject.transform);
            }
            foreach (GameObject member in subtree)
            {
                member.IsDestroyed = true;
                AllGameObjects.Remove(member);
            }
        }

        private static void DestroyComponent(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                SetEnabledCalled(behaviour, false);
                if (behaviour.Awoken)
                {
                    Invoke(behaviour, GetMessages(behaviour.GetType()).OnDestroy);
                }
                _behaviours.Remove(behaviour);
            }
            component.IsDestroyed = true;
            component.gameObject.Components.Remove(component);
        }

        /// <summary>MonoBehaviour.Invoke: calls the named method once <paramref name="delay"/> seconds have passed.</summary>
        internal static void QueueInvoke(MonoBehaviour target, string methodName, float delay)
        {
            _invokeQueue.Add((target, methodName, Time.time + delay));
        }

        /// <summary>Calls the due invokes after Update, as Unity does; those of destroyed behaviours are dropped.</summary>
        private static void ProcessInvokeQueue()
        {
            List<(MonoBehaviour target, string methodName, float time)> due = _invokeQueue.Where(e => e.time <= Time.time).ToList();
            _invokeQueue.RemoveAll(e => e.time <= Time.time);
            foreach ((MonoBehaviour target, string methodName, float time) entry in due)
            {
                if (!entry.target.IsDestroyed)
                {
                    InvokeMessage(entry.target, entry.methodName);
                }
            }
        }

        private static void ProcessDestroyQueue()
        {
            List<(Object target, float time)> due = _destroyQueue.Where(e => e.time <= Time.time).ToList();
            _destroyQueue.RemoveAll(e => e.time <= Time.time);
            foreach ((Object target, float time) entry in due)
            {
                DestroyNow(entry.target);
            }
        }

        private static void AwakeAndEnable(MonoBehaviour behaviour)
        {
            behaviour.Awoken = true;
            Invoke(behaviour, GetMessages(behaviour.GetType()).Awake);
            if (behaviour.enabled && !behaviour.IsDestroyed && behaviour.gameObject.activeInHierarchy)
            {
                SetEnabledCalled(behaviour, true);
            }
        }

        private static List<MonoBehaviour> SortedBehaviours()
        {
            return _behaviours.OrderBy(b => GetExecutionOrder(b.GetType())).ToList();
        }

        private static int GetExecutionOrder(Type type)
        {
            if (!_executionOrders.TryGetValue(type, out int order))
            {
                order = type.GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0;
                _executionOrders[type] = order;
            }
            return order;
        }

        internal static void Invoke(Object target, MethodInfo method)
        {
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, null);
            }
            catch (TargetInvocationException exception)
            {
                Debug.LogException(exception.InnerException ?? exception);
            }
        }

        internal static void InvokeMessage(Object target, string name)
        {
            Invoke(target, FindMessage(target.GetType(), name));
        }

        private static MessageSet GetMessages(Type type)
        {
            if (!_messages.TryGetValue(type, out MessageSet messages))
            {
                messages = new MessageSet
                {
                    Awake = FindMessage(type, "Awake"),
                    OnEnable = FindMessage(type, "OnEnable"),
                    Start = FindMessage(type, "Start"),
                    Update = FindMessage(type, "Update"),
                    LateUpdate = FindMessage(type, "LateUpdate"),
                    OnDisable = FindMessage(type, "OnDisable"),
                    OnDestroy = FindMessage(type, "OnDestroy")
                };
                _messages[type] = messages;
            }
            return messages;
        }

        private static MethodInfo FindMessage(Type type, string name)
        {
            for (Type current = type; current != null && current != typeof(MonoBehaviour) && current != typeof(ScriptableObject); current = current.BaseType)
            {
                MethodInfo method = current.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null && !method.IsAbstract)
                {
                    return method;
                }
            }
            return null;
        }

        private sealed class MessageSet
        {
            public MethodInfo Awake;
            public MethodInfo OnEnable;
            public MethodInfo Start;
            public MethodInfo Update;
            public MethodInfo LateUpdate;
            public MethodInfo OnDisable;
            public MethodInfo OnDestroy;
        }
    }
}
