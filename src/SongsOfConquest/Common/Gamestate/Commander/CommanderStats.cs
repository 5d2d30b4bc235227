// Stand-in for the adventure game session's commander stats: holds values.
using System;

namespace SongsOfConquest.Common.Gamestate.Commander
{
	/// <summary>
	/// The stats of a commander in a running game.
	/// </summary>
	[Serializable]
	public class CommanderStats
	{
		public CommanderStat Command = new CommanderStat();
		public CommanderStat Defense = new CommanderStat();
		public CommanderStat Offense = new CommanderStat();
		public CommanderStat Movement = new CommanderStat();
		public CommanderStat SpellDamagePowerPercent = new CommanderStat();
		public CommanderStat PillageBonusPercent = new CommanderStat();
		public CommanderStat ViewRadius = new CommanderStat();
		public EssenceStats Essences = new EssenceStats();
	}
}
