using SongsOfConquest.Common.Gamestate;

namespace SongsOfConquest
{
	/// <summary>
	/// Conversions between faction indices and faction types.
	/// </summary>
	public static class FactionTypesExtensions
	{
		public static FactionTypes GetFactionTypeFromIndex(this int factionIndex)
		{
			switch (factionIndex)
			{
				case 0: return FactionTypes.Neutral;
				case 1: return FactionTypes.Arleon;
				case 2: return FactionTypes.Loth;
				case 3: return FactionTypes.Barya;
				case 4: return FactionTypes.Rana;
				case 5: return FactionTypes.WildHorde;
				case FactionReference.NoneIndex: return FactionTypes.None;
				default: return FactionTypes.Invalid;
			}
		}

		/// <summary>
		/// True for a playable faction; false for None, Neutral and Invalid.
		/// </summary>
		public static bool IsSpecificFaction(this FactionTypes type)
		{
			return type != FactionTypes.None && type != FactionTypes.Neutral && type != FactionTypes.Invalid;
		}

		public static int GetFactionIndex(this FactionTypes type)
		{
			switch (type)
			{
				case FactionTypes.None: return FactionReference.NoneIndex;
				case FactionTypes.Invalid: return -1;
				default: return (int)type;
			}
		}
	}
}
