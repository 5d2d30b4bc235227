using System;
using SongsOfConquest.Common.Entities;

namespace SongsOfConquest
{
	/// <summary>
	/// Defeats a team.
	/// </summary>
	[Serializable]
	public class KillTeamTriggerData
	{
		public StartingTeamInfo teamToKill = new StartingTeamInfo();
	}
}
