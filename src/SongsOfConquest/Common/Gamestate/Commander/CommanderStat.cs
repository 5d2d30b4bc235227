// Stand-in for the adventure game session's commander stat: holds its value.
using System;

namespace SongsOfConquest.Common.Gamestate.Commander
{
	/// <summary>
	/// One stat of a commander in a running game.
	/// </summary>
	[Serializable]
	public class CommanderStat
	{
		public float Value;

		/// <summary>Sets the stat to value, whatever it was.</summary>
		public void Overwrite(float value)
		{
			Value = value;
		}
	}
}
