using System;
using System.Collections.Generic;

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
