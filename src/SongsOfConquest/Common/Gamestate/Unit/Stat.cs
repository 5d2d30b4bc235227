using System;

namespace SongsOfConquest.Common.Gamestate.Unit
{
	/// <summary>
	/// A unit stat value.
	/// </summary>
	[Serializable]
	public class Stat
	{
		public int Value;

		public int GetValue() => Value;
	}
}
