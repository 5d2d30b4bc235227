using System;

namespace SongsOfConquest.Common.Gamestate.Unit
{
	/// <summary>
	/// The stats of a unit.
	/// </summary>
	[Serializable]
	public class UnitStats
	{
		public Stat MaxTroopSize = new Stat { Value = 20 };
	}
}
