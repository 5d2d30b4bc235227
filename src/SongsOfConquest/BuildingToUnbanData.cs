using System;
using SongsOfConquest.Common.Entities;

namespace SongsOfConquest
{
	/// <summary>
	/// A building a trigger unbans.
	/// </summary>
	[Serializable]
	public class BuildingToUnbanData
	{
		public BuildingReference Building = new BuildingReference();
	}
}
