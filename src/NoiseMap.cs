using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Fractal value noise: several octaves of smoothly interpolated random lattice values, each
	/// twice as fine and half as strong as the one before. The lattice is drawn from Unity's
	/// Random, so the map follows the generator's seed.
	/// </summary>
	public class NoiseMap : MapGeneratorBase
	{
		public NoiseMap(Vector2Int size, WorldMapGeneratorSettings settings) : base(size)
		{
			float scale = Mathf.Max(1f, settings.NoiseScale);
			float amplitude = 1f;

			for (int octave = 0; octave < Mathf.Max(1, settings.NoiseOctaves); octave++)
			{
				int cellsX = Mathf.CeilToInt(size.x / scale) + 2;
				int cellsY = Mathf.CeilToInt(size.y / scale) + 2;
				var lattice = new float[cellsX, cellsY];
				for (int x = 0; x < cellsX; x++)
				{
					for (int y = 0; y < cellsY; y++)
					{
						lattice[x, y] = Random.value;
					}
				}

				for (int x = 0; x < size.x; x++)
				{
					for (int y = 0; y < size.y; y++)
					{
						Values[x, y] += amplitude * Sample(lattice, x / scale, y / scale);
					}
				}

				scale = Mathf.Max(1f, scale * 0.5f);
				amplitude *= 0.5f;
			}
		}

		private static float Sample(float[,] lattice, float x, float y)
		{
			int x0 = Mathf.FloorToInt(x);
			int y0 = Mathf.FloorToInt(y);
			float tx = Smooth(x - x0);
			float ty = Smooth(y - y0);

			float bottom = Mathf.Lerp(lattice[x0, y0], lattice[x0 + 1, y0], tx);
			float top = Mathf.Lerp(lattice[x0, y0 + 1], lattice[x0 + 1, y0 + 1], tx);
			return Mathf.Lerp(bottom, top, ty);
		}

		private static float Smooth(float t)
		{
			return t * t * (3f - 2f * t);
		}
	}
}
