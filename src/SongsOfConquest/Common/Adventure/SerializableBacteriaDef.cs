using System;

namespace SongsOfConquest.Common.Adventure
{
	/// <summary>
	/// An effect a map entity gives, with its duration.
	/// </summary>
	[Serializable]
	public class SerializableBacteriaDef
	{
		public SongsOfConquest.Common.Bacterias.BacteriaTypes BacteriaType;
		public SongsOfConquest.Common.Bacterias.BacteriaDurationType DurationType;
		/// <summary>
		/// The number of turns or battles the effect lasts; unused for an infinite duration.
		/// </summary>
		public int DurationLength;
	}
}
