// Replacement for Zenject's GameObjectContext: a sub-container for one GameObject's hierarchy, installed when its parent context injects it.
namespace Zenject
{
    /// <summary>
    /// When the parent context (scene, or a container's InstantiatePrefab/InjectGameObject) injects
    /// it, makes a sub-container of that container, runs its own installers, injects the
    /// MonoBehaviours of its GameObject and children, makes the NonLazy instances, and adds the
    /// kernel (which, like any component, runs only while the GameObject is active).
    /// </summary>
    public class GameObjectContext : Context
    {
        private DiContainer _container;

        public override DiContainer Container => _container;

        [Inject]
        public void Construct(DiContainer parentContainer)
        {
            if (_container != null)
            {
                return;
            }

            _container = parentContainer.CreateSubContainer();
            InstallAndResolve(_container, GetInjectableMonoBehaviours(new[] { gameObject }, true));
        }
    }
}
