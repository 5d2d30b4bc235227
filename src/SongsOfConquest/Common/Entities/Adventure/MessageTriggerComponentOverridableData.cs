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
	/// The older area trigger that shows a message.
	/// </summary>
	[Serializable]
	public class MessageTriggerComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public float Distance = 3;
		[LevelEditor] public string Message = string.Empty;
	}
}
