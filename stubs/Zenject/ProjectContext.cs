// Replacement for Zenject's ProjectContext: the root container of the program, parent of every SceneContext's container.
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// <see cref="Instance"/> makes, on first use, a GameObject "ProjectContext" kept across scene
    /// loads, with an empty <see cref="Container"/> that the start fills (bind into it directly, or
    /// add MonoInstallers/ScriptableObjectInstallers to <see cref="Context.Installers"/> /
    /// <see cref="Context.ScriptableObjectInstallers"/>). <see cref="EnsureIsInitialized"/> (called
    /// by the first SceneContext if the start has not) runs those installers, injects the
    /// ProjectContext's own hierarchy, makes the NonLazy instances and starts its kernel.
    /// </summary>
    public class ProjectContext : Context
    {
        private static ProjectContext _instance;

        private DiContainer _container;
        private bool _initialized;

        public static ProjectContext Instance
        {
            get
            {
                if (_instance == null)
                {
                    var gameObject = new GameObject("ProjectContext");
                    DontDestroyOnLoad(gameObject);
                    _instance = gameObject.AddComponent<ProjectContext>();
                    _instance._container = new DiContainer();
                }
                return _instance;
            }
        }

        public override DiContainer Container => _container;

        public void EnsureIsInitialized()
        {
            if (_initialized)
            {
                return;
            }
            _initialized = true;
            InstallAndResolve(_container, GetInjectableMonoBehaviours(new[] { gameObject }, true));
        }
    }
}
