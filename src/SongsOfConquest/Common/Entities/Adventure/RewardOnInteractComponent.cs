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
	/// Gives a reward when interacted with.
	/// </summary>
	[Serializable]
	public class RewardOnInteractComponent : AbstractMapEntityComponentBlueprint<RewardOnInteractComponentOverridableData>
	{
	}
}
