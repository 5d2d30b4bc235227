using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// The team that owns a map entity when the game starts.
	/// </summary>
	[Serializable]
	public class StartingTeamInfo
	{
		public StartingTeamType Team = StartingTeamType.Neutral;

		/// <summary>
		/// The zero-based team index, or -1 when no player team owns the entity.
		/// </summary>
		public int GetTeamId()
		{
			return Team.GetTeamId();
		}
	}
}
