// Stand-in for the selection marker prefab: holds the marked tiles and shows or hides itself; draws nothing.
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Marks the tiles covered by the selected map entity.
	/// </summary>
	public class MapEntitySelectionMarker : MonoBehaviour
	{
		private Vector2Int[] _markedTiles = new Vector2Int[0];

		/// <summary>
		/// The tiles marked by the last Show, in map coordinates.
		/// </summary>
		public Vector2Int[] MarkedTiles => _markedTiles;

		/// <summary>
		/// Marks each blocking point shifted to the entity's position; an entity without blocking
		/// points marks its own tile.
		/// </summary>
		public void Show(Vector2Int position, Vector2Int[] localBlockingPoints)
		{
			if (localBlockingPoints == null || localBlockingPoints.Length == 0)
			{
				_markedTiles = new[] { position };
			}
			else
			{
				_markedTiles = new Vector2Int[localBlockingPoints.Length];
				for (int i = 0; i < localBlockingPoints.Length; i++)
				{
					_markedTiles[i] = position + localBlockingPoints[i];
				}
			}

			gameObject.SetActive(true);
		}

		public void Deactivate()
		{
			_markedTiles = new Vector2Int[0];
			gameObject.SetActive(false);
		}
	}
}
