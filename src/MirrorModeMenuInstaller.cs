namespace SongsOfConquest.LevelEditor
{
	using UnityEngine;
	using Zenject;

	/// <summary>
	/// Sits on the mirror button's popup menu and creates the behaviour that drives its mode
	/// buttons; the settings hold the popup's buttons and the mirror button that hosts it.
	/// </summary>
	public class MirrorModeMenuInstaller : MonoInstaller<MirrorModeMenuInstaller>
	{
		[SerializeField] private MirrorModeMenuBehavior.Settings _settings = new MirrorModeMenuBehavior.Settings();

		public MirrorModeMenuBehavior.Settings Settings => _settings;

		public override void InstallBindings()
		{
			Container.BindInstance(_settings).AsSingle().WhenInjectedInto<MirrorModeMenuBehavior>();
			Container.BindInterfacesAndSelfTo<MirrorModeMenuBehavior>().AsSingle().NonLazy();
		}
	}
}
