// Stand-in for UnityEngine's SceneManager: loads the scenes whose builders the host registered by name.
namespace UnityEngine.SceneManagement
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A scene is a builder that creates its root objects in code (registered by the host with
    /// <see cref="RegisterScene"/>). Loading destroys the root objects not kept with DontDestroyOnLoad,
    /// runs the builder with Awake held back, fills the blank serialized references of the new objects
    /// and runs Awake/OnEnable in execution order. A load asked for during a frame happens at the end
    /// of that frame.
    /// </summary>
    public static class SceneManager
    {
        internal const int DontDestroyOnLoadHandle = -1;
        internal const int AssetHandle = -2;

        private static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        private static readonly Dictionary<int, string> _sceneNames = new Dictionary<int, string> { { DontDestroyOnLoadHandle, "DontDestroyOnLoad" } };
        private static readonly List<string> _pending = new List<string>();
        private static int _nextHandle = 1;
        private static int _activeHandle;

        internal static void Reset()
        {
            _pending.Clear();
            _activeHandle = 0;
            CurrentHandle = 0;
        }

        /// <summary>The scene that newly created objects join: the one loading, else the active one.</summary>
        internal static int CurrentHandle { get; private set; }

        public static void RegisterScene(string name, Action builder)
        {
            _builders[name] = builder;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(_activeHandle);
        }

        public static void LoadScene(string sceneName)
        {
            if (!_builders.ContainsKey(sceneName))
            {
                throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been registered.");
            }
            if (EngineHost.InFrame || EngineHost.DeferAwake)
            {
                _pending.Add(sceneName);
                return;
            }
            Load(sceneName);
        }

        internal static string GetSceneName(int handle)
        {
            return _sceneNames.TryGetValue(handle, out string name) ? name : string.Empty;
        }

        internal static void LoadPendingScene()
        {
            while (_pending.Count > 0)
            {
                string next = _pending[0];
                _pending.RemoveAt(0);
                Load(next);
            }
        }

        private static void Load(string sceneName)
        {
            foreach (GameObject root in EngineHost.AllGameObjects.Where(g => g.transform.parent == null && g.SceneHandle != DontDestroyOnLoadHandle && !g.IsAsset).ToList())
            {
                EngineHost.DestroyNow(root);
            }
            int handle = _nextHandle++;
            _sceneNames[handle] = sceneName;
            _activeHandle = handle;
            HashSet<GameObject> before = new HashSet<GameObject>(EngineHost.AllGameObjects);
            CurrentHandle = handle;
            EngineHost.DeferAwake = true;
            try
            {
                _builders[sceneName]();
            }
            finally
            {
                EngineHost.DeferAwake = false;
            }
            BlankReferences.Fill(EngineHost.AllGameObjects.Where(g => !before.Contains(g)).ToList());
            EngineHost.AwakePending();
            if (!EngineHost.InFrame)
            {
                LoadPendingScene();
            }
        }
    }
}
