namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Paints the custom type layer of the map.
	/// </summary>
	public interface IDrawCustomTypeTool : IDrawValueTool
	{
	}
}
