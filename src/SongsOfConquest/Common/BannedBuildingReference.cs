using System;
using SongsOfConquest.Common.Entities;

namespace SongsOfConquest.Common
{
	/// <summary>
	/// A building a team may not build, at one upgrade level.
	/// </summary>
	[Serializable]
	public class BannedBuildingReference
	{
		public BuildingReference Building = new BuildingReference();
		public int Level;

		public BannedBuildingReference()
		{
		}

		public BannedBuildingReference(AdventureMapEntities building, int level)
		{
			Building = new BuildingReference { Building = building };
			Level = level;
		}
	}
}
