/*
 * Zenject bindings for the random events window. The field factory is scoped to place fields under
 * the window's content area, and the window is bound as a non-lazy singleton so it is created and
 * initialized at install time.
 */
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class RandomEventsWindowInstaller : MonoInstaller<RandomEventsWindowInstaller>
    {
        [SerializeField]
        private RandomEventsWindow.Settings _settings = new ();

        public override void InstallBindings()
        {
            // The factory's parent is the same ContentParent that RandomEventsWindow.DespawnAll
            // clears.
            LevelEditorFieldFactory.Settings factorySettings = new LevelEditorFieldFactory.Settings()
            {
                parent = _settings.ContentParent,
            };
            
            Container.BindInstance(factorySettings)
                .AsSingle()
                .WhenInjectedInto<LevelEditorFieldFactory>();

            Container.Bind<ILevelEditorFieldFactory>()
                .To<LevelEditorFieldFactory>()
                .AsSingle();

            Container.BindInstance(_settings)
                .AsSingle()
                .WhenInjectedInto<RandomEventsWindow>();
            
            // Exposing IInitializable and IDisposable makes Zenject call Initialize and Dispose.
            Container.BindInterfacesAndSelfTo<RandomEventsWindow>()
                .AsSingle()
                .NonLazy();
        }
    }
}
