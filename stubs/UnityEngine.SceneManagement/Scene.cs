// Stand-in for UnityEngine's Scene: a handle to a scene the host built in code.
namespace UnityEngine.SceneManagement
{
    using System;
    using System.Linq;

    public struct Scene : IEquatable<Scene>
    {
        private readonly int _handle;

        internal Scene(int handle)
        {
            _handle = handle;
        }

        public string name
        {
            get { return SceneManager.GetSceneName(_handle); }
        }

        public GameObject[] GetRootGameObjects()
        {
            int sceneHandle = _handle;
            // An unloaded scene gives an empty array here, whereas Unity throws an
            // ArgumentException.
            return EngineHost.AllGameObjects
                .Where(g => !g.IsDestroyed && g.transform.parent == null && g.SceneHandle == sceneHandle)
                .ToArray();
        }

        public bool Equals(Scene other) => _handle == other._handle;

        public override bool Equals(object other) => other is Scene scene && Equals(scene);

        public override int GetHashCode() => _handle;
    }
}
