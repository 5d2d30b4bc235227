/*
 * Registers the property panel and its field factory with the Zenject container. The field factory
 * receives the panel's ContentParent as its parent, so drawn fields land in the panel's content
 * area. NonLazy creates the drawer and the panel at install time, so their Initialize and Tick
 * run.
 */
using SongsOfConquest;
using SongsOfConquest.LevelEditor;
using UnityEngine;
using Zenject;

namespace LevelEditor
{
    public class PropertyPanelInstaller : MonoInstaller<PropertyPanelInstaller> 
    {
        [SerializeField] private PropertyPanel.Settings _settings = new PropertyPanel.Settings();

        public override void InstallBindings() 
        {
            LevelEditorFieldFactory.Settings settings = new LevelEditorFieldFactory.Settings
            {
                parent = this._settings.ContentParent,
            };
            Container.BindInstance(settings).AsSingle().WhenInjectedInto<LevelEditorFieldFactory>();
            Container.Bind<ILevelEditorFieldFactory>().To<LevelEditorFieldFactory>().AsSingle();            
            
            Container.BindInterfacesAndSelfTo<PropertyPanelDrawer>().AsSingle().NonLazy();
            // These inspector settings are injected only into PropertyPanel.
            Container.BindInstance(_settings).AsSingle().WhenInjectedInto<PropertyPanel>();
            Container.BindInterfacesAndSelfTo<PropertyPanel>().AsSingle().NonLazy();
        }
    }
}
