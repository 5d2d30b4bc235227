using System;

namespace SongsOfConquest
{
	/// <summary>
	/// A battle surrounding by identifier; empty picks one automatically.
	/// </summary>
	[Serializable]
	public struct BattleSurroundingReference
	{
		public string identifier;
	}
}
