using System;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A hostile army definition: the faction index its troops come from and how many there are.
	/// </summary>
	[Serializable]
	public class HostileDefinition
	{
		public int TroopFaction;
		public int NumberOfTroops;
	}
}
