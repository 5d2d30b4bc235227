namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// One-shot tool that redraws the map view.
	/// </summary>
	public interface IRefreshTool : ITool
	{
	}
}
