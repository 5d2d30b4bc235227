using UnityEngine;

namespace SongsOfConquest.Common
{
	/// <summary>
	/// Fixed values of the game.
	/// </summary>
	public static class Constants
	{
		public static class Battle
		{
			/// <summary>
			/// Every battle map has this size; the map size chosen for a new map is not used.
			/// </summary>
			public static readonly Vector2Int DEFAULT_MAP_SIZE = new Vector2Int(24, 16);
		}
	}
}
