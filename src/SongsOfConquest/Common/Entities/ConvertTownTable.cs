/*
 * Holds the faction-to-building table read from the shipped JSON and answers lookups by a linear
 * scan of its entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Entities.Adventure;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// The town buildings of each faction from Data/ConvertTownTable.json.
	/// </summary>
	[Serializable]
	public class ConvertTownTable : IConvertTownTable
	{
		[Serializable]
		public class Entry
		{
			public int FactionIndex;
			public ConvertTownBuildingType Type;
			public AdventureMapEntities Building;
		}

		[Serializable]
		public class TableData
		{
			public List<Entry> Entries = new List<Entry>();
		}

		/// <summary>
		/// Read in the field initializer, so each new instance loads the file again.
		/// </summary>
		private readonly List<Entry> _entries = ContentJson.Load<TableData>("ConvertTownTable.json").Entries;

		public AdventureMapEntities GetBuilding(int factionIndex, ConvertTownBuildingType type)
		{
			// If the data lists the same faction and type twice, the first entry wins; no match is
			// an error, never a default building.
			Entry entry = _entries.FirstOrDefault(x => x.FactionIndex == factionIndex && x.Type == type);

			if (entry == null)
			{
				throw new KeyNotFoundException($"No {type} building for faction {factionIndex}");
			}

			return entry.Building;
		}

		public IEnumerable<AdventureMapEntities> GetLargeResearchBuildings(FactionTypes faction)
		{
			int index = faction.GetFactionIndex();
			// Unlike GetBuilding, no match gives an empty sequence; the query is lazy and runs
			// again each time it is enumerated.
			return _entries.Where(x => x.FactionIndex == index && x.Type == ConvertTownBuildingType.ResearchLarge).Select(x => x.Building);
		}
	}
}
