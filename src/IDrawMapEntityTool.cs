/*
 * Describes a value-drawing tool for map entities that also reports whether it drew this frame.
 */
namespace SongsOfConquest.LevelEditor
{
	public interface IDrawMapEntityTool : IDrawValueTool, ITool, Fennelia.Utilities.IState
	{
		bool DidDrawThisFrame { get; }
	}
}
