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
	/// A reward or a penalty to choose between.
	/// </summary>
	[Serializable]
	public class ChooseRewardOnInteractComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public RuntimeReward Reward = new RuntimeReward();
		[LevelEditor] public RuntimePenalty Penalty = new RuntimePenalty();
		[LevelEditor] public bool DestroyOnInteract = true;
	}
}
