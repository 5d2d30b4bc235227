namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Paints the theme layer of the map.
	/// </summary>
	public interface IDrawThemeTool : IDrawValueTool
	{
	}
}
