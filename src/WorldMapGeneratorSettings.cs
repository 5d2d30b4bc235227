namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Settings of the landscape generators: the seed, and how the noise and the rolling-particle
	/// maps are made and combined into ground.
	/// </summary>
	public class WorldMapGeneratorSettings : ILevelEditorMapGeneratorSettings
	{
		public uint RandomSeed;

		/// <summary>
		/// Size of the noise features in tiles.
		/// </summary>
		public float NoiseScale = 24f;
		public int NoiseOctaves = 4;
		/// <summary>
		/// How strongly the noise cuts into the particle shape: 0 keeps the particle shape alone.
		/// </summary>
		public float NoiseAlpha = 0.6f;

		/// <summary>
		/// Particles per tile of the map, and the steps each one rolls.
		/// </summary>
		public float ParticlesPerTile = 0.5f;
		public int ParticleLife = 40;
		/// <summary>
		/// Particles start this fraction of the map away from the edges.
		/// </summary>
		public float ParticleEdgeMargin = 0.2f;

		public int BlurRadius = 2;
		public int BlurIterations = 2;

		public string AnalyticsData => $"seed:{RandomSeed}";
	}
}
