namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Paints the tile layer of the map.
	/// </summary>
	public interface IDrawTileTool : IDrawValueTool
	{
	}
}
