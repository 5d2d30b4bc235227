/*
 * Binds the map settings window, its field factory and all its tab contents in the container. The
 * inspector-set Settings go only into the window, and the factory is handed the window's content
 * parent as its parent. Each content is a single instance, so the window's ResolveAll in Open sees
 * one of each and reuses them across openings.
 */
namespace SongsOfConquest.LevelEditor
{
	using Zenject;
	using UnityEngine;

	public class MapSettingsToolUIInstaller : MonoInstaller<MapSettingsToolUIInstaller>
	{
		[SerializeField] private MapSettingsToolUI.Settings _uiSettings = new MapSettingsToolUI.Settings();

		public override void InstallBindings()
		{
			var factorySettings = new LevelEditorFieldFactory.Settings
			{
				parent = _uiSettings.ContentParent
			};

			// WhenInjectedInto restricts this settings instance to the factory.
			Container.BindInstance(factorySettings).AsSingle().WhenInjectedInto<LevelEditorFieldFactory>();
			Container.Bind<ILevelEditorFieldFactory>().To<LevelEditorFieldFactory>().AsSingle();

			_uiSettings.Parent.Active = true;

			// BindInterfacesTo exposes each content as IMapSettingsToolUIContent, which is how
			// Open finds them.
			Container.BindInterfacesTo<MapSettingsGeneralContent>().AsSingle();
			Container.BindInterfacesTo<MapSettingsWinConditionsContent>().AsSingle();
			Container.BindInterfacesTo<MapSettingsLoseConditionsContent>().AsSingle();
			Container.BindInterfacesTo<MapSettingsResourcesContent>().AsSingle();
			Container.BindInterfacesTo<MapSettingsLimitContent>().AsSingle();
			Container.BindInterfacesTo<MapSettingsBannedBuildingsContent>().AsSingle();
			Container.BindInterfacesTo<MapSettingsBannedCommandersContent>().AsSingle();
			Container.BindInterfacesTo<MapSettingsBannedResearchContent>().AsSingle();
			Container.BindInterfacesTo<MapSettingsBannedSkillsContent>().AsSingle();

			Container.BindInstance(_uiSettings).AsSingle().WhenInjectedInto<MapSettingsToolUI>();
			// NonLazy creates the window at install; binding its interfaces lets Zenject call
			// Initialize and Dispose.
			Container.BindInterfacesAndSelfTo<MapSettingsToolUI>().AsSingle().NonLazy();
		}
	}
}
