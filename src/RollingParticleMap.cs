using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Island mass made by rolling particles: each particle starts away from the map edges and
	/// rolls downhill, raising every tile it crosses, so the mass grows in the middle and thins out
	/// toward the edges.
	/// </summary>
	public class RollingParticleMap : MapGeneratorBase
	{
		private static readonly Vector2Int[] Directions = { Vector2Int.up, Vector2Int.down, Vector2Int.left, Vector2Int.right };

		public RollingParticleMap(Vector2Int size, WorldMapGeneratorSettings settings) : base(size)
		{
			int marginX = Mathf.FloorToInt(size.x * settings.ParticleEdgeMargin);
			int marginY = Mathf.FloorToInt(size.y * settings.ParticleEdgeMargin);
			int particles = Mathf.CeilToInt(size.x * size.y * settings.ParticlesPerTile);

			for (int i = 0; i < particles; i++)
			{
				var position = new Vector2Int(Random.Range(marginX, size.x - marginX), Random.Range(marginY, size.y - marginY));

				for (int step = 0; step < settings.ParticleLife; step++)
				{
					Values[position.x, position.y] += 1f;

					Vector2Int next = position + Directions[Random.Range(0, Directions.Length)];
					if (next.x < 0 || next.y < 0 || next.x >= size.x || next.y >= size.y)
					{
						break;
					}

					// A particle never rolls uphill; it stops where every way up is blocked.
					if (Values[next.x, next.y] <= Values[position.x, position.y])
					{
						position = next;
					}
				}
			}
		}
	}
}
