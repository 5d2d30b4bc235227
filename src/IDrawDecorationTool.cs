namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Paints the decoration layer of the map.
	/// </summary>
	public interface IDrawDecorationTool : IDrawValueTool
	{
	}
}
