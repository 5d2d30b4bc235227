using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Artifacts;
using SongsOfConquest.Common.Rewards;
using SongsOfConquest.Common.Penalties;
using SongsOfConquest.Common.Bacterias;
using SongsOfConquest.Common.Gamestate;
using UnityEngine;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Who owns a claimable map entity at the start and how far it sees.
	/// </summary>
	[Serializable]
	public class ClaimableComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor]
		public string Identifier = string.Empty;
		[LevelEditor]
		public StartingTeamInfo StartingTeam = new StartingTeamInfo();
		[LevelEditor]
		public bool IsClaimedFromStart;
		[LevelEditor]
		public int ViewRadius = 3;
	}
}
