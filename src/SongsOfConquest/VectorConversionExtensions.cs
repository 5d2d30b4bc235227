using Unity.Mathematics;
using UnityEngine;

namespace SongsOfConquest
{
	/// <summary>
	/// Conversions between the engine's tile coordinates (Vector2Int) and the cartography's (int2).
	/// </summary>
	public static class VectorConversionExtensions
	{
		public static int2 ToInt2(this Vector2Int vector)
		{
			return new int2(vector.x, vector.y);
		}

		public static Vector2Int ToVector2Int(this int2 vector)
		{
			return new Vector2Int(vector.x, vector.y);
		}
	}
}
