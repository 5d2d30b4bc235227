using System.Collections.Generic;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Gamestate.Unit;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Client.View.VisualDefinitions;

namespace SongsOfConquest.Common
{
	/// <summary>
	/// The factions and their units.
	/// </summary>
	public interface IFactionLookup
	{
		int FactionCount { get; }
		IFactionDefinition GetFaction(int factionIndex);
		/// <summary>The factions players can pick (neutral left out), in index order.</summary>
		IEnumerable<FactionTypes> GetPlayableFactions();
		IReadOnlyList<IUnitDefinition> GetHostileUnits(int factionIndex);
		IReadOnlyList<IUnitDefinition> GetAllUnits(int factionIndex);
		IUnitDefinition GetUnit(TroopReference reference);
		IUnitDefinition GetUnit(int factionIndex, int unitIndex, TroopUpgradeType upgradeType, out bool foundExactUpgradeType);
		int GetTroopValue(TroopReference reference, int size);

		/// <summary>The value of the troop at its own size.</summary>
		int GetTroopValue(TroopReference reference);

		/// <summary>
		/// The troop of the highest value among those with a size above zero; the first troop when
		/// none has a size.
		/// </summary>
		TroopReference GetMostValuableTroop(IEnumerable<TroopReference> troops);

		/// <summary>The art of the troop's unit.</summary>
		IVisualUnitDefinition GetUnitVisualDefinition(TroopReference reference);
		IDetails GetTroopDetails(int factionIndex, int unitIndex, int size, TroopUpgradeType upgradeType, int maxSize);
	}
}
