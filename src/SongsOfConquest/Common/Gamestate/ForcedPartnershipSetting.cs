namespace SongsOfConquest.Common.Gamestate
{
	/// <summary>
	/// The partnership a map forces on a team. Undefined and Custom leave it to the players; the
	/// others force a partnership, their value being its zero-based index (teams with the same one
	/// are allies).
	/// </summary>
	public enum ForcedPartnershipSetting
	{
		Undefined = -2,
		Custom = -1,
		Partnership1 = 0,
		Partnership2 = 1,
		Partnership3 = 2,
		Partnership4 = 3,
		Partnership5 = 4,
		Partnership6 = 5,
		Partnership7 = 6,
		Partnership8 = 7,
	}
}
