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
	/// A town that is built as the owner's faction's town.
	/// </summary>
	[Serializable]
	public class AgnosticTownComponent : AbstractMapEntityComponentBlueprint<AgnosticTownComponentOverridableData>
	{
		public ConvertTownBuildingType BuildingType;
	}
}
