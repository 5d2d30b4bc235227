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
	/// The tint colour of the entity's art.
	/// </summary>
	[Serializable]
	public class ColorTintComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public Vector4 Color = new Vector4(1, 1, 1, 1);
	}
}
