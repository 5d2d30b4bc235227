using System;
using System.Collections.Generic;
using System.Linq;

namespace SongsOfConquest.Common.Economy.Cost
{
	/// <summary>
	/// Amounts of several resources, one entry per resource, as the game config stores them
	/// ({"Entries":[{"Type":"Gold","Amount":3000}]}).
	/// </summary>
	[Serializable]
	public class Cost
	{
		public List<CostEntry> Entries = new List<CostEntry>();

		/// <summary>
		/// The amount of one resource in the cost; 0 when the cost has no entry for it.
		/// </summary>
		public int GetAmount(ResourceType type)
		{
			return Entries.Where(x => x.Type == type).Sum(x => x.Amount);
		}
	}
}
