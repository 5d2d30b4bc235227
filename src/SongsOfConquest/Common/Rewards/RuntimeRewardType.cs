using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Gamestate;

namespace SongsOfConquest.Common.Rewards
{
	public enum RuntimeRewardType
	{
		Resource,
		Troops,
		Experience,
		Artifact,
		Skill,
		RandomTroopInFaction,
		RandomArtifact,
		StoryObjective,
	}
}
