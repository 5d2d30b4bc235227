using System;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// A building by blueprint id.
	/// </summary>
	[Serializable]
	public class BuildingReference
	{
		public AdventureMapEntities Building;
	}
}
