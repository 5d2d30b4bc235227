using System;

namespace SongsOfConquest.Common.Penalties
{
	/// <summary>
	/// One penalty; the fields of its type are used.
	/// </summary>
	[Serializable]
	public class RuntimePenaltyData
	{
		public RuntimePenaltyType PenaltyType;
		public Resource Resource = new Resource();
		public CreateRandomHostileData CreateRandomHostile = new CreateRandomHostileData();

		public RuntimePenaltyDataContainer ExtractPenaltyData(int seed) => new RuntimePenaltyDataContainer(this);
	}
}
