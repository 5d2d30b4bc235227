using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Rewards;
using SongsOfConquest.Common.Penalties;
using SongsOfConquest.Common.Dialogue;
using SongsOfConquest.Common.Economy;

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
