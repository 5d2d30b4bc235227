/*
 * Registers the property window, its drawer, the field factory and every concrete field drawer in
 * the Zenject container. Field drawers are found by scanning all loaded assemblies for concrete
 * classes implementing IFieldDrawer, so a new drawer needs no entry here. Each settings object is
 * bound only into the class that consumes it, and all three share the same content parent.
 */
namespace SongsOfConquest.LevelEditor
{
    using System.Linq;
    using SongsOfConquest.Client.UI;
    using Zenject;

    public class PropertyWindowInstaller : MonoInstaller<PropertyWindowInstaller>
    {
        [UnityEngine.SerializeField] private PropertyWindow.Settings _settings = new PropertyWindow.Settings();

        [UnityEngine.SerializeField] private ToggleOverrideSection _togglePrefab;

        public override void InstallBindings()
        {
            // Find all implementations of IFieldDrawer and bind them
            System.Type drawerInterfaceType = typeof(IFieldDrawer);
            // Only non-abstract classes assignable to IFieldDrawer qualify; the Preserve attribute
            // on drawers keeps them from being stripped, since they are reached only by
            // reflection.
            foreach (System.Type type in System.AppDomain.CurrentDomain.GetAssemblies().SelectMany(s => s.GetTypes()).Where(p => drawerInterfaceType.IsAssignableFrom(p) && p.IsClass && !p.IsAbstract))
            {
                // Each drawer becomes one shared instance under all of its interfaces.
                Container.BindInterfacesTo(type)
                         .AsSingle();
            }

            // Level Editor Field Factory
            {
                LevelEditorFieldFactory.Settings settings = new LevelEditorFieldFactory.Settings()
                {
                    parent = _settings.ContentParent,
                    TogglePrefab = _togglePrefab,
                };
                // Limited to LevelEditorFieldFactory so other consumers of this settings type are
                // not given it.
                Container.BindInstance(settings)
                         .AsSingle()
                         .WhenInjectedInto<LevelEditorFieldFactory>();
                Container.Bind<ILevelEditorFieldFactory>()
                         .To<LevelEditorFieldFactory>()
                         .AsSingle();
            }

            // Property Window Drawer
            {
                PropertyWindowDrawer.Settings settings = new PropertyWindowDrawer.Settings()
                {
                    ContentParent = _settings.ContentParent
                };
                Container.BindInstance(settings)
                         .AsSingle()
                         .WhenInjectedInto<PropertyWindowDrawer>();
                // Bound to its interfaces and itself and created at startup rather than on first
                // request.
                Container.BindInterfacesAndSelfTo<PropertyWindowDrawer>()
                         .AsSingle()
                         .NonLazy();
            }

            Container.BindInstance(_settings)
                     .AsSingle()
                     .WhenInjectedInto<PropertyWindow>();
            // Binding its interfaces lets Zenject call Initialize, Tick and Dispose; NonLazy
            // creates it at startup so the button handlers are attached early.
            Container.BindInterfacesAndSelfTo<PropertyWindow>()
                     .AsSingle()
                     .NonLazy();
        }
    }
}
