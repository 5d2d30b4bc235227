using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Client.Settings;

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

		public static StartingTeamType GetStartingTeamType(int teamId)
		{
			return teamId >= 0 && teamId < 8 ? (StartingTeamType)(teamId + 1) : StartingTeamType.Neutral;
		}
	}
}
