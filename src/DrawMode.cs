/*
 * Names the three modes a drawing tool can work in: draw, erase and pick.
 */
namespace SongsOfConquest.LevelEditor
{
	public enum DrawMode
	{
		Draw,
		Erase,
		Pick,
	}
}
