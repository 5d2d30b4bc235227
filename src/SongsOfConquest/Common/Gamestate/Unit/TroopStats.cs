// Stand-in for the adventure game session's troop stats: holds values.
using System;

namespace SongsOfConquest.Common.Gamestate.Unit
{
	/// <summary>
	/// The current stats of a troop in a running game.
	/// </summary>
	[Serializable]
	public class TroopStats
	{
		public int Size;
	}
}
