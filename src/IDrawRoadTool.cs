namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Paints the road layer of the map.
	/// </summary>
	public interface IDrawRoadTool : IDrawValueTool
	{
	}
}
