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
	/// A teleport node and the node it leads to.
	/// </summary>
	[Serializable]
	public class TeleportNodeComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public string Name = string.Empty;
		[LevelEditor] public TeleportReference Target = new TeleportReference();
	}
}
