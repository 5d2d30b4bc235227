namespace SongsOfConquest.Common
{
	/// <summary>
	/// Which portrait of a commander to load.
	/// </summary>
	public enum CommanderPortraitType
	{
		CAMPAIGN,
	}
}
