using System;

namespace SongsOfConquest.Common.Gamestate.Unit
{
	/// <summary>
	/// The gold cost of one unit.
	/// </summary>
	[Serializable]
	public class UnitCost
	{
		public int Gold = 100;

		public int GetNormalizedValue() => Gold;
	}
}
