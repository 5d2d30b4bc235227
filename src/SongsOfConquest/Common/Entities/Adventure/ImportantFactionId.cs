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
	/// Faction indices with a special meaning: they name no concrete faction.
	/// </summary>
	public static class ImportantFactionId
	{
		public const int Neutral = 0;
		public const int Custom = 97;
		public const int Player = 98;
		public const int NoFaction = 100;
	}
}
