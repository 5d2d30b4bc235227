/*
 * Registers the level editor name viewer and the pool of name label views it draws from. Both the
 * pool and the Canvas are restricted to that viewer.
 */
using SongsOfConquest.Client;
using SongsOfConquest.Client.UI;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class LevelEditorNameViewerInstaller : MonoInstaller<LevelEditorNameViewerInstaller>
    {
        [SerializeField] private GameObject _entryPrefab;
        [SerializeField] private Transform _parentTransform;
        
        public override void InstallBindings()
        {
            // Each pooled label comes from a new instance of the entry prefab, placed under the
            // parent transform. NonLazy builds the pool at startup.
            Container.BindMemoryPoolCustomInterface<INameView, UIPool<INameView>, IUIPool<INameView>>(batchInitialization: false)
                     .FromComponentInNewPrefab(_entryPrefab)
                     .UnderTransform(_parentTransform)
                     .WhenInjectedInto<LevelEditorNameViewer>()
                     .NonLazy();
            
            // Uses the Canvas on the installer's own GameObject.
            Container.Bind<Canvas>().FromInstance(GetComponent<Canvas>()).AsSingle().WhenInjectedInto<LevelEditorNameViewer>();

            Container.BindInterfacesAndSelfTo<LevelEditorNameViewer>().AsSingle().NonLazy();
        }
    }
}
