using System;

namespace SongsOfConquest.Common.Gamestate
{
	/// <summary>
	/// A faction by index: 0 neutral, 1 and up the playable factions, 99 random, 100 none.
	/// </summary>
	[Serializable]
	public struct FactionReference
	{
		public const int RandomIndex = 99;
		public const int NoneIndex = 100;

		public int FactionIndex;

		public FactionReference(int factionIndex)
		{
			FactionIndex = factionIndex;
		}

		public FactionReference(FactionTypes type)
		{
			FactionIndex = type.GetFactionIndex();
		}

		public FactionTypes GetAsType() => FactionIndex.GetFactionTypeFromIndex();

		public override string ToString() => GetAsType().ToString();
	}
}
