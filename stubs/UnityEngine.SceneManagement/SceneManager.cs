// Stand-in for UnityEngine's SceneManager: loads the scenes whose builders the host registered by name.
namespace UnityEngine.SceneManagement
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine.Events;

    /// <summary>
    /// A scene is a builder that creates its root objects in code (registered by the host with
    /// <see cref="RegisterScene"/>). Loading runs the builder with Awake held back, fills the blank
    /// serialized references of the new objects, runs Awake/OnEnable in execution order and fires
    /// <see cref="sceneLoaded"/>. A load asked for during a frame happens at the end of that frame.
    /// </summary>
    public static class SceneManager
    {
        internal const int DontDestroyOnLoadHandle = -1;
        internal const int AssetHandle = -2;

        private static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        private static readonly Dictionary<int, string> _sceneNames = new Dictionary<int, string> { { DontDestroyOnLoadHandle, "DontDestroyOnLoad" } };
        private static readonly List<(string name, LoadSceneMode mode)> _pending = new List<(string name, LoadSceneMode mode)>();
        private static int _nextHandle = 1;
        private static int _activeHandle;

        internal static void Reset()
        {
            _pending.Clear();
            _activeHandle = 0;
            CurrentHandle = 0;
        }

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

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
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!_builders.ContainsKey(sceneName))
            {
                throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been registered.");
            }
            if (EngineHost.InFrame || EngineHost.DeferAwake)
            {
                _pending.Add((sceneName, mode));
                return;
            }
            Load(sceneName, mode);
        }

        internal static string GetSceneName(int handle)
        {
            return _sceneNames.TryGetValue(handle, out string name) ? name : string.Empty;
        }

        internal static void LoadPendingScene()
        {
            while (_pending.Count > 0)
            {
                (string name, LoadSceneMode mode) next = _pending[0];
                _pending.RemoveAt(0);
                Load(next.name, next.mode);
            }
        }

        private static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject root in EngineHost.AllGameObjects.Where(g => g.transform.parent == null && g.SceneHandle != DontDestroyOnLoadHandle && !g.IsAsset).ToList())
                {
                    EngineHost.DestroyNow(root);
                }
            }
            int handle = _nextHandle++;
            _sceneNames[handle] = sceneName;
            if (mode == LoadSceneMode.Single || _activeHandle == 0)
            {
                _activeHandle = handle;
            }
            HashSet<GameObject> before = new HashSet<GameObject>(EngineHost.AllGameObjects);
            int previousHandle = CurrentHandle;
            CurrentHandle = handle;
            EngineHost.DeferAwake = true;
            try
            {
                _builders[sceneName]();
            }
            finally
            {
                EngineHost.DeferAwake = false;
                CurrentHandle = mode == LoadSceneMode.Single ? handle : previousHandle;
            }
            BlankReferences.Fill(EngineHost.AllGameObjects.Where(g => !before.Contains(g)).ToList());
            EngineHost.AwakePending();
            sceneLoaded?.Invoke(new Scene(handle), mode);
            if (!EngineHost.InFrame)
            {
                LoadPendingScene();
            }
        }
    }
}
