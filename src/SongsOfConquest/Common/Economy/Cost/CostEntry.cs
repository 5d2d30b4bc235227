using System;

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
