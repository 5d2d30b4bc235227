using System;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// An effect given to a spawned commander.
	/// </summary>
	[Serializable]
	public class SpawnPointBacteriaDef
	{
		public SongsOfConquest.Common.Bacterias.BacteriaTypes BacteriaType;
		public SongsOfConquest.Common.Bacterias.BacteriaDuration Duration = new SongsOfConquest.Common.Bacterias.BacteriaDuration();
	}
}
