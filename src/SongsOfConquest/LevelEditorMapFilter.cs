namespace SongsOfConquest
{
	/// <summary>
	/// The overlays the level editor can lay over the map.
	/// </summary>
	public enum LevelEditorMapFilter
	{
		None,
		Grid,
		Height,
		OutOfBounds
	}
}
