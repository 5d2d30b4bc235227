/*
 * Binds the Settings for HierarchyPanel only, and binds the panel as a non-lazy single instance,
 * so Zenject creates it at startup and calls Initialize and Dispose.
 */
using Zenject;
using UnityEngine;

namespace LevelEditor
{
    public class HierarchyPanelInstaller : MonoInstaller<HierarchyPanelInstaller>
    {
        [SerializeField] private HierarchyPanel.Settings _settings = new HierarchyPanel.Settings();
        
        public override void InstallBindings()
        {
            Container.BindInstance(_settings).AsSingle().WhenInjectedInto<HierarchyPanel>();
            Container.BindInterfacesAndSelfTo<HierarchyPanel>().AsSingle().NonLazy();            
        }
    }
}
