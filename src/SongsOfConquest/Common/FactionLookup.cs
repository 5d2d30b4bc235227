/*
 * Loads the faction list from the shipped JSON once in the constructor and answers faction and
 * unit queries by linear scans over it. Every unit is stamped with its faction's index at load
 * time, which unit lookups and troop values rely on. Visual definitions are created on demand and
 * cached per resolved unit and upgrade for the lifetime of the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Gamestate.Unit;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Client.View.VisualDefinitions;

namespace SongsOfConquest.Common
{
	/// <summary>
	/// The factions and units of Data/Factions.json.
	/// </summary>
	[Serializable]
	public class FactionLookup : IFactionLookup
	{
		[Serializable]
		public class FactionData
		{
			public List<FactionDefinition> Factions = new List<FactionDefinition>();
		}

		private readonly List<FactionDefinition> _factions;
		private readonly Dictionary<string, VisualUnitDefinition> _visualDefinitions = new Dictionary<string, VisualUnitDefinition>();

		public FactionLookup()
		{
			// Sorting makes enumeration, and so GetPlayableFactions, follow faction index whatever
			// the order in the file.
			_factions = ContentJson.Load<FactionData>("Factions.json").Factions.OrderBy(x => x.FactionIndex).ToList();

			foreach (FactionDefinition faction in _factions)
			{
				foreach (UnitDefinition unit in faction.Units)
				{
					// Overwrites any faction index a unit carries in the data with its owner's,
					// keeping the two consistent.
					unit.FactionIndex = faction.FactionIndex;
				}
			}
		}

		public int FactionCount => _factions.Count;

		/// <summary>
		/// Null for an unknown index; GetAllUnits turns that into an empty list.
		/// </summary>
		public IFactionDefinition GetFaction(int factionIndex) => _factions.FirstOrDefault(x => x.FactionIndex == factionIndex);

		public IEnumerable<FactionTypes> GetPlayableFactions() => _factions.Select(x => x.FactionIndex.GetFactionTypeFromIndex()).Where(x => x.IsSpecificFaction());

		/// <summary>
		/// Casts to the concrete type because hostility is not part of the interface; only
		/// normal-upgrade units are returned.
		/// </summary>
		public IReadOnlyList<IUnitDefinition> GetHostileUnits(int factionIndex) => GetAllUnits(factionIndex).Where(x => ((UnitDefinition)x).IsHostile && x.UpgradeType == TroopUpgradeType.Normal).ToList();

		public IReadOnlyList<IUnitDefinition> GetAllUnits(int factionIndex) => ((FactionDefinition)GetFaction(factionIndex))?.Units.Cast<IUnitDefinition>().ToList() ?? new List<IUnitDefinition>();

		public IUnitDefinition GetUnit(TroopReference reference) => GetUnit(reference.FactionIndex, reference.UnitIndex, reference.UpgradeType, out _);

		/// <summary>
		/// The unit with the given upgrade, or its normal version when that upgrade does not exist.
		/// </summary>
		public IUnitDefinition GetUnit(int factionIndex, int unitIndex, TroopUpgradeType upgradeType, out bool foundExactUpgradeType)
		{
			var units = GetAllUnits(factionIndex).Where(x => x.UnitIndex == unitIndex).ToList();
			IUnitDefinition exact = units.FirstOrDefault(x => x.UpgradeType == upgradeType);
			foundExactUpgradeType = exact != null;
			// When the requested upgrade is missing, the normal version is returned and the flag
			// is false; null only when neither exists.
			return exact ?? units.FirstOrDefault(x => x.UpgradeType == TroopUpgradeType.Normal);
		}

		/// <summary>
		/// An unknown unit counts as zero; e.g. a normalized cost of 12 and size 5 gives 60.
		/// </summary>
		public int GetTroopValue(TroopReference reference, int size) => (GetUnit(reference)?.Cost.GetNormalizedValue() ?? 0) * size;

		public int GetTroopValue(TroopReference reference) => GetTroopValue(reference, reference.Size);

		public TroopReference GetMostValuableTroop(IEnumerable<TroopReference> troops)
		{
			List<TroopReference> troopList = troops.ToList();
			// Empty stacks are ignored; if every stack is empty, the first reference is returned,
			// or the default value for an empty input.
			List<TroopReference> filled = troopList.Where(x => x.Size > 0).ToList();

			if (filled.Count == 0)
			{
				return troopList.FirstOrDefault();
			}

			// The first of equally valued troops wins.
			TroopReference best = filled[0];
			int bestValue = GetTroopValue(best);

			foreach (TroopReference troop in filled.Skip(1))
			{
				int value = GetTroopValue(troop);
				if (value > bestValue)
				{
					best = troop;
					bestValue = value;
				}
			}

			return best;
		}

		/// <summary>
		/// One visual definition per unit and upgrade, made on first use.
		/// </summary>
		public IVisualUnitDefinition GetUnitVisualDefinition(TroopReference reference)
		{
			IUnitDefinition unit = GetUnit(reference);
			// The key uses the resolved unit, so a request for a missing upgrade shares the cache
			// entry of its normal fallback.
			string key = unit != null ? $"{unit.FactionIndex}:{unit.UnitIndex}:{unit.UpgradeType}" : reference.ToString();

			// A cached definition whose adventure prefab has become null is rebuilt and replaced.
			if (!_visualDefinitions.TryGetValue(key, out VisualUnitDefinition definition) || definition.AdventurePrefab == null)
			{
				string name = unit != null ? unit.NameKey : $"Unit {reference.FactionIndex}:{reference.UnitIndex}";
				definition = new VisualUnitDefinition(UnityEngine.EngineHost.CreatePrefab(name + " (adventure)"));
				_visualDefinitions[key] = definition;
			}

			return definition;
		}

		/// <summary>
		/// The unit's name over its faction's name; none for a unit the data does not hold.
		/// </summary>
		public IDetails GetTroopDetails(int factionIndex, int unitIndex, int size, TroopUpgradeType upgradeType, int maxSize)
		{
			IUnitDefinition unit = GetUnit(factionIndex, unitIndex, upgradeType, out _);
			// The faction exists here because the unit was found in that faction's own list.
			return unit != null ? new PlainTextDetails { TitleKey = unit.NameKey, TextKey = GetFaction(factionIndex).NameKey } : null;
		}
	}
}
