using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Economy;

namespace SongsOfConquest.Common.Economy.Cost
{
	/// <summary>
	/// An amount of one resource in a cost.
	/// </summary>
	[Serializable]
	public class CostEntry
	{
		public ResourceType Type;
		public int Amount;
	}
}
