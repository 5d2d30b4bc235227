/*
 * Bindings for the start menu scene. It binds one level editor context, gives the inspector-set
 * menu Settings only to LevelEditorStartMenu, and binds the menu itself as a NonLazy singleton.
 * NonLazy means the menu is created and initialized without anything requesting it.
 */
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
	public class LevelEditorStartMenuInstaller : Zenject.MonoInstaller<LevelEditorStartMenuInstaller>
	{

		[SerializeField]
		private LevelEditorStartMenu.Settings _settings;

		public override void InstallBindings()
		{
			Container.BindInterfacesAndSelfTo<LevelEditorContext>().AsSingle();
			Container.Bind<LevelEditorStartMenu.Settings>().FromInstance(_settings).AsSingle().WhenInjectedInto<LevelEditorStartMenu>();
			Container.BindInterfacesAndSelfTo<LevelEditorStartMenu>().AsSingle().NonLazy();
		}
	}
}
