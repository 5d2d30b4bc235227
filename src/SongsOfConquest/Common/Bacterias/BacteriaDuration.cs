using System;

namespace SongsOfConquest.Common.Bacterias
{
	/// <summary>
	/// How long a bacteria lasts: for ever, a number of turns, or one battle.
	/// </summary>
	[Serializable]
	public class BacteriaDuration
	{
		public BacteriaDurationType Type = BacteriaDurationType.INFINITE;
		/// <summary>
		/// The number of turns when Type is TURNS.
		/// </summary>
		public int Duration;
	}
}
