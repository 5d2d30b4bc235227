/*
 * Mutable unit record filled from JSON; unless the data says otherwise a unit is released content,
 * hostile and has empty stats and cost, while its faction index is overwritten by the faction
 * lookup after loading.
 */
using System;
using SongsOfConquest.Client.Settings;

namespace SongsOfConquest.Common.Gamestate.Unit
{
	/// <summary>
	/// A unit read from the faction data.
	/// </summary>
	[Serializable]
	public class UnitDefinition : IUnitDefinition
	{
		public int FactionIndex { get; set; }
		public int UnitIndex { get; set; }
		public string NameKey { get; set; }
		public TroopUpgradeType UpgradeType { get; set; }
		public ContentProfileType ContentProfile { get; set; } = ContentProfileType.Released;
		public UnitStats Stats { get; set; } = new UnitStats();
		public UnitCost Cost { get; set; } = new UnitCost();
		public bool IsHostile { get; set; } = true;
	}
}
