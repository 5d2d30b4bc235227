using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Averages each value with its neighbours within a square radius, repeated a number of times.
	/// </summary>
	public static class BoxBlur
	{
		public static float[,] GetBlurred(float[,] values, int radius, int iterations)
		{
			int width = values.GetLength(0);
			int height = values.GetLength(1);
			float[,] current = (float[,])values.Clone();

			for (int iteration = 0; iteration < iterations; iteration++)
			{
				var blurred = new float[width, height];
				for (int x = 0; x < width; x++)
				{
					for (int y = 0; y < height; y++)
					{
						float sum = 0f;
						int count = 0;
						for (int dx = -radius; dx <= radius; dx++)
						{
							for (int dy = -radius; dy <= radius; dy++)
							{
								int sx = x + dx;
								int sy = y + dy;
								// Edge tiles average only the neighbours inside the grid.
								if (sx < 0 || sy < 0 || sx >= width || sy >= height)
								{
									continue;
								}

								sum += current[sx, sy];
								count++;
							}
						}

						blurred[x, y] = sum / Mathf.Max(1, count);
					}
				}

				current = blurred;
			}

			return current;
		}
	}
}
