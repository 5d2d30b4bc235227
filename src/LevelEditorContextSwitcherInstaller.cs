/*
 * Takes the context switcher's settings from a serialized inspector field and binds them only for
 * LevelEditorContextSwitcher. It then binds the switcher and its interfaces as a non-lazy
 * singleton, which makes Zenject call its Initialize and Dispose.
 */
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
	public class LevelEditorContextSwitcherInstaller : MonoInstaller<LevelEditorContextSwitcherInstaller>
	{
		[SerializeField]
		private LevelEditorContextSwitcher.Settings _settings = null;

		public override void InstallBindings()
		{
			Container.Bind<LevelEditorContextSwitcher.Settings>().FromInstance(_settings).AsSingle().WhenInjectedInto<LevelEditorContextSwitcher>();

			Container.BindInterfacesAndSelfTo<LevelEditorContextSwitcher>().AsSingle().NonLazy();
		}
	}
}
