using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Rewards;
using SongsOfConquest.Common.Penalties;
using SongsOfConquest.Common.Dialogue;
using SongsOfConquest.Common.Economy;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A map entity a team can own.
	/// </summary>
	[Serializable]
	public class ClaimableComponent : AbstractMapEntityComponentBlueprint<ClaimableComponentOverridableData>
	{
	}
}
