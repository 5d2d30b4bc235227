/*
 * Enums for brush mirroring modes and for the editor tool that is active.
 */
namespace SongsOfConquest.LevelEditor
{
	public enum MirrorMode
	{
		Off = 0,
		X = 10,
		/// <summary>
		/// Values build on earlier members: Y is 20, Corners 50, Circular2 100, and each later
		/// circular mode adds 10, ending with Circular8 at 160.
		/// </summary>
		Y = X + 10,
		Corners = Y + 30,
		Circular2 = Y + 80,
		Circular3 = Y + 90,
		Circular4 = Y + 100,
		Circular5 = Y + 110,
		Circular6 = Y + 120,
		Circular7 = Y + 130,
		Circular8 = Y + 140,
	}

	/// <summary>
	/// Explicit values leave 2 to 7 and 15 unassigned.
	/// </summary>
	public enum Tool
	{
		None,
		New = 1,
		DrawTile = 8,
		DrawHeight = 9,
		DrawDecoration = 10,
		DrawEffect = 11,
		SelectMapEntity = 12,
		DrawMapEntity = 13,
		DrawTheme = 14,
		DrawRoad = 16,
		DrawBridge = 17,
		DrawWater = 18,
		DrawStandaloneDecoration = 19,
		Camera = 20,
		DrawCustomType = 21
	}
}
