namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Paints the standalone decoration layer of the map.
	/// </summary>
	public interface IDrawStandaloneDecorationTool : IDrawValueTool
	{
	}
}
