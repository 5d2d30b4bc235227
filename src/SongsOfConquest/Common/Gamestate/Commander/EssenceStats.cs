// Stand-in for the adventure game session's commander essence stats: holds values.
using System;

namespace SongsOfConquest.Common.Gamestate.Commander
{
	/// <summary>
	/// A commander's essence stats in a running game.
	/// </summary>
	[Serializable]
	public class EssenceStats
	{
		public CommanderStat Arcana = new CommanderStat();
		public CommanderStat Chaos = new CommanderStat();
		public CommanderStat Creation = new CommanderStat();
		public CommanderStat Destruction = new CommanderStat();
		public CommanderStat Order = new CommanderStat();
	}
}
