namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// One-shot tool that redoes the last undone command.
	/// </summary>
	public interface IRedoTool : ITool
	{
	}
}
