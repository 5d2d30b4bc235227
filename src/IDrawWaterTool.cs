namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Paints the water layer of the map.
	/// </summary>
	public interface IDrawWaterTool : IDrawValueTool
	{
	}
}
