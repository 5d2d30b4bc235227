namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Faction indices with a special meaning: they name no concrete faction.
	/// </summary>
	public static class ImportantFactionId
	{
		public const int Custom = 97;
		public const int Player = 98;
		public const int NoFaction = 100;
	}
}
