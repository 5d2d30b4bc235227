namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Paints the bridge layer of the map.
	/// </summary>
	public interface IDrawBridgeTool : IDrawValueTool
	{
	}
}
