using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Injects the editor behaviours of an entity's view. Each view gets a sub-container in which
	/// the entity itself is bound, so its ILevelEditorInjectable components receive the
	/// ILevelEditorMapEntity they belong to along with the editor's services.
	/// </summary>
	public class LevelEditorMapEntityInjector : ILevelEditorMapEntityInjector
	{
		private readonly DiContainer _container;

		public LevelEditorMapEntityInjector(DiContainer container)
		{
			_container = container;
		}

		public void Inject(ILevelEditorMapEntity entity, GameObject gameObject)
		{
			DiContainer subContainer = _container.CreateSubContainer();
			subContainer.Bind<ILevelEditorMapEntity>().FromInstance(entity);

			// Inactive parts (variants, markers) are injected too, since they may be shown later.
			foreach (ILevelEditorInjectable injectable in gameObject.GetComponentsInChildren<ILevelEditorInjectable>(true))
			{
				subContainer.Inject(injectable);
			}
		}
	}
}
