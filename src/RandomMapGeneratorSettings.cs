namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Settings of the random map generator, filled by the new map window: the seed, the chosen
	/// layout and sub-layout (-1 picks one at random), its blueprint and the win conditions.
	/// </summary>
	public class RandomMapGeneratorSettings : ILevelEditorMapGeneratorSettings
	{
		public uint RandomSeed;
		public string LayoutIdentifier;
		public int Sublayout = -1;
		public string BlueprintIdentifier;
		public AdventureWinCondition[] WinConditions = new AdventureWinCondition[0];

		public string AnalyticsData => $"seed:{RandomSeed},layout:{LayoutIdentifier},sublayout:{Sublayout}";
	}
}
