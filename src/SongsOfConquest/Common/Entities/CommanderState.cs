using System;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// The state of a commander used when describing rewards.
	/// </summary>
	[Serializable]
	public class CommanderState
	{
		public int Seed;
		public object Stats = new object();

		public CommanderState(int seed)
		{
			Seed = seed;
		}
	}
}
