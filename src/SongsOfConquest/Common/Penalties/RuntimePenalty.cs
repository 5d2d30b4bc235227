using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Gamestate;

namespace SongsOfConquest.Common.Penalties
{
	/// <summary>
	/// The penalties given together.
	/// </summary>
	[Serializable]
	public class RuntimePenalty
	{
		public List<RuntimePenaltyData> PenaltyDataList = new List<RuntimePenaltyData>();
	}
}
