// Replacement for Zenject's SceneContext: installs the scene's container (child of the project context) and injects the scene, before other Awakes.
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// On Awake (first in the scene, execution order -9999): makes a container whose parent is
    /// <see cref="ProjectContext.Instance"/>'s, runs <see cref="Context.ScriptableObjectInstallers"/>
    /// then <see cref="Context.Installers"/>, injects every MonoBehaviour of the scene's root objects
    /// (a GameObjectContext injects its own hierarchy), makes the NonLazy instances, and adds the
    /// kernel whose Start runs the IInitializables.
    /// </summary>
    [DefaultExecutionOrder(-9999)]
    public class SceneContext : Context
    {
        private DiContainer _container;

        public override DiContainer Container => _container;

        private void Awake()
        {
            Run();
        }

        /// <summary>Installs and injects the scene now; later calls (and Awake after it) do nothing.</summary>
        public void Run()
        {
            if (_container != null)
            {
                return;
            }

            ProjectContext projectContext = ProjectContext.Instance;
            projectContext.EnsureIsInitialized();
            _container = new DiContainer(projectContext.Container);
            InstallAndResolve(_container, GetInjectableMonoBehaviours(gameObject.scene.GetRootGameObjects(), false));
        }
    }
}
