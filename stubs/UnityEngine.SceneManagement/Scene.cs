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

        public int handle
        {
            get { return _handle; }
        }

        public string name
        {
            get { return SceneManager.GetSceneName(_handle); }
        }

        public bool isLoaded
        {
            get { return _handle != 0; }
        }

        public bool IsValid()
        {
            return _handle != 0;
        }

        public GameObject[] GetRootGameObjects()
        {
            int sceneHandle = _handle;
            return EngineHost.AllGameObjects
                .Where(g => !g.IsDestroyed && g.transform.parent == null && g.SceneHandle == sceneHandle)
                .ToArray();
        }

        public static bool operator ==(Scene lhs, Scene rhs) => lhs._handle == rhs._handle;

        public static bool operator !=(Scene lhs, Scene rhs) => lhs._handle != rhs._handle;

        public bool Equals(Scene other) => _handle == other._handle;

        public override bool Equals(object other) => other is Scene scene && Equals(scene);

        public override int GetHashCode() => _handle;
    }
}
