/*
 * Serves commander definitions loaded once per instance from content JSON, filtered by hidden
 * flag, name or faction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Details;

namespace SongsOfConquest.Common
{
	/// <summary>
	/// The commanders of Data/Commanders.json.
	/// </summary>
	[Serializable]
	public class WielderLookup : IWielderLookup
	{
		[Serializable]
		public class CommanderData
		{
			public List<CommanderDefinition> Commanders = new List<CommanderDefinition>();
		}

		/// <summary>
		/// Loaded by the field initializer, so each new lookup loads the content again when it is
		/// constructed.
		/// </summary>
		private readonly List<CommanderDefinition> _commanders = ContentJson.Load<CommanderData>("Commanders.json").Commanders;

		public IEnumerable<ICommanderDefinition> GetAll(bool includeHidden) => _commanders.Where(x => includeHidden || !x.IsHidden);

		/// <summary>
		/// Matches by exact name; if names repeat, the first in the file wins, and no match gives
		/// null.
		/// </summary>
		public ICommanderDefinition Get(CommanderReference reference) => _commanders.FirstOrDefault(x => x.UniqueName == reference.Name);

		/// <summary>
		/// Hidden commanders are always left out; the random faction index returns every other
		/// commander.
		/// </summary>
		public IEnumerable<ICommanderDefinition> GetByFaction(int factionIndex) => GetAll(false).Where(x => factionIndex == FactionReference.RandomIndex || x.DefinitionFactionIndex == factionIndex);

		/// <summary>
		/// The commander's name and description; none for a reference to no shipped commander.
		/// </summary>
		public IDetails GetDetails(CommanderReference reference, bool showStats, object state) => Get(reference) is ICommanderDefinition commander ? new PlainTextDetails { TitleKey = commander.NameKey, TextKey = $"Commanders/{commander.UniqueName}/Description" } : null;
	}
}
