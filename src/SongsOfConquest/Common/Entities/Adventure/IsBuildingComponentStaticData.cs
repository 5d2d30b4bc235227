using System;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The build site size a building needs and its faction.
	/// </summary>
	[Serializable]
	public class IsBuildingComponentStaticData
	{
		public BuildSiteSize Size = BuildSiteSize.Small;
		public FactionTypes Faction;
	}
}
