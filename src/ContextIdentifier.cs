namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// The context the game runs in. The editor works in Adventure or Battle and stores its choice
	/// in PlayerPrefs as the integer value.
	/// </summary>
	public enum ContextIdentifier
	{
		Server = 0,
		Playing = 1,
		LevelEditor = 2,
		Adventure = 3,
		Battle = 4,
		Campaign = 5,
		Conquest = 6
	}
}
