using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// A grid of values, one per tile, that the landscape generators build and combine.
	/// </summary>
	public class MapGeneratorBase
	{
		public Vector2Int Size { get; }
		public float[,] Values;

		public MapGeneratorBase(Vector2Int size)
		{
			Size = size;
			Values = new float[size.x, size.y];
		}

		/// <summary>
		/// Scales the values into 0..1; a flat map becomes all 0.
		/// </summary>
		public void Normalize()
		{
			float min = float.MaxValue;
			float max = float.MinValue;
			foreach (float value in Values)
			{
				min = Mathf.Min(min, value);
				max = Mathf.Max(max, value);
			}

			float range = max - min;
			for (int x = 0; x < Size.x; x++)
			{
				for (int y = 0; y < Size.y; y++)
				{
					Values[x, y] = range > 0f ? (Values[x, y] - min) / range : 0f;
				}
			}
		}

		/// <summary>
		/// Multiplies b by a, where alpha says how much of a is used: 0 returns b unchanged, 1 the
		/// plain product.
		/// </summary>
		public static MapGeneratorBase Multiply(MapGeneratorBase a, MapGeneratorBase b, float alpha)
		{
			var result = new MapGeneratorBase(b.Size);
			for (int x = 0; x < b.Size.x; x++)
			{
				for (int y = 0; y < b.Size.y; y++)
				{
					float factor = 1f + (a.Values[x, y] - 1f) * alpha;
					result.Values[x, y] = b.Values[x, y] * factor;
				}
			}

			return result;
		}
	}
}
