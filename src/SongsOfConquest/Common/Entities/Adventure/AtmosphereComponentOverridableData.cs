using System;
using System.Collections.Generic;
using System.Linq;
using Fennelia.AtmosphereNS;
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
	/// The atmosphere around the entity and how far it blends.
	/// </summary>
	[Serializable]
	public class AtmosphereComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public AtmosphereCondition Condition;
		[LevelEditor] public float Radius = 5;
		[LevelEditor] public float BlendDistance = 2;
	}
}
