using System.Collections.Generic;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Details;

namespace SongsOfConquest.Common
{
	/// <summary>
	/// The commanders (wielders).
	/// </summary>
	public interface IWielderLookup
	{
		IEnumerable<ICommanderDefinition> GetAll(bool includeHidden);
		ICommanderDefinition Get(CommanderReference reference);
		/// <summary>
		/// The commanders (hidden ones left out) of one faction; of every faction for the random
		/// faction (99).
		/// </summary>
		IEnumerable<ICommanderDefinition> GetByFaction(int factionIndex);
		IDetails GetDetails(CommanderReference reference, bool showStats, object state);
	}
}
