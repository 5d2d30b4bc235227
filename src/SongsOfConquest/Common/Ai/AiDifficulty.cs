namespace SongsOfConquest.Common.Ai
{
	/// <summary>
	/// The difficulty a map forces on an AI team. The values match the AI tiers of
	/// QuickPlaySettings.AiMode, which Play casts a forced difficulty to.
	/// </summary>
	public enum AiDifficulty
	{
		Easy = 2,
		Normal = 4,
		Hard = 5,
		Superhuman = 7,
	}
}
