using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Gamestate;

namespace SongsOfConquest.Common.Penalties
{
	public enum RuntimePenaltyType
	{
		LoseResource,
		CreateHostile,
		CreateRandomHostile,
		DestroyOwnedBuilding,
		ReduceRecruitmentPool,
	}
}
