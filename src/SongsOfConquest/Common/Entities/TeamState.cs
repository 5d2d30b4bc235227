using System;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// A team at game start: its id, colours, faction and name.
	/// </summary>
	[Serializable]
	public class TeamState
	{
		public int TeamId;
		public ColorCollection Colors;
		public int FactionIndex;
		public int Level;
		public string Name;

		public TeamState(int teamId, ColorCollection colors, int factionIndex, int level, string name)
		{
			TeamId = teamId;
			Colors = colors;
			FactionIndex = factionIndex;
			Level = level;
			Name = name;
		}
	}
}
