namespace SongsOfConquest
{
	/// <summary>
	/// Team ids of the starting teams: Team1 is team 0, Neutral and None have no team (-1).
	/// </summary>
	public static class StartingTeamTypeExtensions
	{
		public static int GetTeamId(this StartingTeamType type)
		{
			if (type >= StartingTeamType.Team1 && type <= StartingTeamType.Team8)
			{
				return (int)type - 1;
			}

			return -1;
		}
	}
}
