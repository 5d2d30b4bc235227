namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Paints the height layer of the map.
	/// </summary>
	public interface IDrawHeightTool : IDrawValueTool
	{
	}
}
