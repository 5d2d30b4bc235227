namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// One-shot tool that undoes the last command.
	/// </summary>
	public interface IUndoTool : ITool
	{
	}
}
