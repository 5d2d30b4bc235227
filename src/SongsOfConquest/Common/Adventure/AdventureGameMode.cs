namespace SongsOfConquest.Common.Adventure
{
	/// <summary>
	/// How an adventure game is started.
	/// </summary>
	public enum AdventureGameMode
	{
		Local_QuickPlay,
	}
}
