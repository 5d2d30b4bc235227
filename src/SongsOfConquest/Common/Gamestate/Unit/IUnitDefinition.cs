/*
 * Read-only view of a unit; faction index, unit index and upgrade type together identify one unit
 * in the faction lookup.
 */
using SongsOfConquest.Client.Settings;

namespace SongsOfConquest.Common.Gamestate.Unit
{
	/// <summary>
	/// A unit of a faction.
	/// </summary>
	public interface IUnitDefinition
	{
		int FactionIndex { get; }
		int UnitIndex { get; }
		string NameKey { get; }
		TroopUpgradeType UpgradeType { get; }
		ContentProfileType ContentProfile { get; }
		UnitStats Stats { get; }
		UnitCost Cost { get; }
	}
}
