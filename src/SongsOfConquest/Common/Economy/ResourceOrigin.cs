namespace SongsOfConquest.Common.Economy
{
	/// <summary>
	/// Why a team gains resources.
	/// </summary>
	public enum ResourceOrigin
	{
		Reward,
	}
}
