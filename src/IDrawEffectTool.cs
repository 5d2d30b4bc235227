namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Paints the effect layer of the map.
	/// </summary>
	public interface IDrawEffectTool : IDrawValueTool
	{
	}
}
