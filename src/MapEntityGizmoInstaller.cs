/*
 * Registers the gizmo factory and the gizmo settings manager as singletons, each with its
 * asset-configured settings.
 */
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    [CreateAssetMenu(fileName = "MapEntityGizmoInstaller", menuName = "Commanders/MapEntityGizmoInstaller")]
    public class MapEntityGizmoInstaller : ScriptableObjectInstaller<MapEntityGizmoInstaller>
    {
        public MapEntityGizmoFactory.Settings Settings = new();
        public GizmoSettingsManager.Settings GizmoSettings = new();

        public override void InstallBindings()
        {
            // WhenInjectedInto limits each settings instance to its own consumer;
            // BindInterfacesAndSelfTo lets the service be resolved by its interfaces too.
            Container.BindInstance(Settings).AsSingle().WhenInjectedInto<MapEntityGizmoFactory>();
            Container.BindInterfacesAndSelfTo<MapEntityGizmoFactory>().AsSingle();
            
            Container.BindInstance(GizmoSettings).AsSingle().WhenInjectedInto<GizmoSettingsManager>();
            Container.BindInterfacesAndSelfTo<GizmoSettingsManager>().AsSingle();
        }
    }
}
