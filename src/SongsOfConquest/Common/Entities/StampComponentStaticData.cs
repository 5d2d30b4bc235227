using System;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// The stamps of each level and the wall stamps of a town.
	/// </summary>
	[Serializable]
	public class StampComponentStaticData
	{
		public StampEntry[] levels = Array.Empty<StampEntry>();
		public StampEntry[] walls = Array.Empty<StampEntry>();
	}
}
