using System;
using SongsOfConquest.Common.Entities.Adventure;

namespace SongsOfConquest
{
	/// <summary>
	/// What stands on a build site of a town at the start.
	/// </summary>
	[Serializable]
	public class BuildSiteReference
	{
		public BuildSiteSize Size = BuildSiteSize.Small;
		public FactionTypes Faction;
		public AdventureMapEntities Building;
		public ConvertTownBuildingType ConversionBuilding;
		public bool Upgraded;
		/// <summary>
		/// The site belongs to a town whose faction follows its owner: it names a
		/// ConversionBuilding, which becomes the owner's Building, instead of a Building.
		/// </summary>
		public bool IsAgnostic;
		/// <summary>
		/// Nothing stands on the site; the last chosen building stays stored behind this flag.
		/// </summary>
		public bool IsEmpty = true;
	}
}
