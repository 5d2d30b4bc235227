using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Client.Settings;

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
