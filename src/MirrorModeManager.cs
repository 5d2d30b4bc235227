using System.Collections.Generic;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Holds the current mirror mode and gives the positions a stroke at one point paints: the
	/// point itself first, then its mirrored copies that fall inside the map, each once.
	/// </summary>
	public class MirrorModeManager : IMirrorMode
	{
		private MirrorMode _mode = MirrorMode.Off;

		public MirrorMode Get()
		{
			return _mode;
		}

		public void Set(MirrorMode mode)
		{
			_mode = mode;
		}

		public Vector2Int[] GetPositions(Vector2Int originalPosition, Vector2Int mapSize)
		{
			var positions = new List<Vector2Int> { originalPosition };
			// Mirroring is around the map's centre line, so on a 10 wide map x 0 pairs with x 9.
			int mirroredX = mapSize.x - 1 - originalPosition.x;
			int mirroredY = mapSize.y - 1 - originalPosition.y;

			switch (_mode)
			{
				case MirrorMode.X:
					Add(positions, new Vector2Int(mirroredX, originalPosition.y), mapSize);
					break;

				case MirrorMode.Y:
					Add(positions, new Vector2Int(originalPosition.x, mirroredY), mapSize);
					break;

				case MirrorMode.Corners:
					Add(positions, new Vector2Int(mirroredX, originalPosition.y), mapSize);
					Add(positions, new Vector2Int(originalPosition.x, mirroredY), mapSize);
					Add(positions, new Vector2Int(mirroredX, mirroredY), mapSize);
					break;

				case MirrorMode.Circular2:
				case MirrorMode.Circular3:
				case MirrorMode.Circular4:
				case MirrorMode.Circular5:
				case MirrorMode.Circular6:
				case MirrorMode.Circular7:
				case MirrorMode.Circular8:
					AddRotated(positions, originalPosition, mapSize, GetRotationCount(_mode));
					break;
			}

			return positions.ToArray();
		}

		/// <summary>
		/// Circular2 is 2 copies, Circular8 is 8; the values are spaced 10 apart.
		/// </summary>
		private static int GetRotationCount(MirrorMode mode)
		{
			return 2 + ((int)mode - (int)MirrorMode.Circular2) / 10;
		}

		/// <summary>
		/// Rotates the point around the map centre in equal steps of 360 / count degrees and
		/// rounds each copy to the nearest tile.
		/// </summary>
		private static void AddRotated(List<Vector2Int> positions, Vector2Int point, Vector2Int mapSize, int count)
		{
			float centerX = (mapSize.x - 1) * 0.5f;
			float centerY = (mapSize.y - 1) * 0.5f;
			float dx = point.x - centerX;
			float dy = point.y - centerY;

			for (int i = 1; i < count; i++)
			{
				float angle = 2f * Mathf.PI * i / count;
				float cos = Mathf.Cos(angle);
				float sin = Mathf.Sin(angle);
				int x = Mathf.RoundToInt(centerX + dx * cos - dy * sin);
				int y = Mathf.RoundToInt(centerY + dx * sin + dy * cos);
				Add(positions, new Vector2Int(x, y), mapSize);
			}
		}

		private static void Add(List<Vector2Int> positions, Vector2Int point, Vector2Int mapSize)
		{
			if (point.x < 0 || point.y < 0 || point.x >= mapSize.x || point.y >= mapSize.y)
			{
				return;
			}

			if (!positions.Contains(point))
			{
				positions.Add(point);
			}
		}
	}
}
