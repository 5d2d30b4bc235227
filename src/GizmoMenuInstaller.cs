namespace SongsOfConquest.LevelEditor
{
	using UnityEngine;
	using Zenject;

	/// <summary>
	/// Sits on the gizmo button of the editor and creates the menu whose foldout holds the gizmo
	/// toggles; the settings hold the button, the foldout and the toggle prefab.
	/// </summary>
	public class GizmoMenuInstaller : MonoInstaller<GizmoMenuInstaller>
	{
		[SerializeField] private GizmoMenu.Settings _settings = new GizmoMenu.Settings();

		public override void InstallBindings()
		{
			Container.BindInstance(_settings).AsSingle().WhenInjectedInto<GizmoMenu>();
			Container.BindInterfacesAndSelfTo<GizmoMenu>().AsSingle().NonLazy();
		}
	}
}
