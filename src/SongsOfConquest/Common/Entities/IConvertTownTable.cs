using System.Collections.Generic;
using SongsOfConquest.Common.Entities.Adventure;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// Which building a faction has for each kind of town building.
	/// </summary>
	public interface IConvertTownTable
	{
		AdventureMapEntities GetBuilding(int factionIndex, ConvertTownBuildingType type);
		IEnumerable<AdventureMapEntities> GetLargeResearchBuildings(FactionTypes faction);
	}
}
