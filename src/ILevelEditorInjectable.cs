namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Marks a component of an entity view that the LevelEditorMapEntityInjector injects with the
	/// editor entity it belongs to.
	/// </summary>
	public interface ILevelEditorInjectable
	{
	}
}
