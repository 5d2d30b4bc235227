/*
 * Draws editor-only markers over map tiles. One call draws a circle outline and another draws flat
 * filled squares at world positions, both drawn through Draw.ingame. The others move four corner
 * sprites under a container to the outer corners of a footprint of tiles and tint them. Tile
 * positions are turned into world positions through the injected cartography converter, and the
 * container is shown by MarkRectangleOutline and hidden by HideRectangle.
 */
using System.Collections.Generic;
using System.Linq;
using Bitwave.RecordSupport;
using Fennelia.Cartography;
using Unity.Mathematics;
using UnityEngine;
using Zenject;
using Draw = Drawing.Draw;

namespace SongsOfConquest.LevelEditor
{
	public class LevelEditorTileMarker : MonoBehaviour
	{
		[SerializeField]
		private Transform _containerTransform;

		[SerializeField]
		private Transform _bottomLeftMarker;

		[SerializeField]
		private Transform _topLeftMarker;

		[SerializeField]
		private Transform _topRightMarker;

		[SerializeField]
		private Transform _bottomRightMarker;

		[Inject]
		private ICartographyConverter _converter;

		private SpriteRenderer[] _spriteRenderers;

		/// <summary>
		/// A footprint holding only the origin, so the single-tile overload puts all four corners
		/// on the same tile.
		/// </summary>
		private Vector2Int[] _singlePositionBlockingPoints = { Vector2Int.zero };

		private void Awake()
		{
			// Cached once in Awake, so sprites added under the container later are not tinted by
			// SetSpriteColor.
			_spriteRenderers = _containerTransform.GetComponentsInChildren<SpriteRenderer>();
		}

		public void MarkCircleUpdate(Vector2Int position, float radius, Color color, float minYSize = 0f)
		{
			// The circle's height is raised to at least minYSize and then lifted by 0.1 above it.
			// For example, a tile at height -0.5 with minYSize 0 gives a circle at height 0.1.
			float3 circlePos = _converter.PointToWorld(position.ToInt2());
			circlePos.y = Mathf.Max(circlePos.y, minYSize);
			circlePos.y += 0.1f;
			using (Draw.ingame.WithLineWidth(3f))
			{
				Draw.ingame.CircleXZ(circlePos, radius, color);
			}
		}

		public void MarkFilledRectangleUpdate(List<float3> positions, float size, Color color)
		{
			foreach (float3 pos in positions)
			{
				// Positions are already world positions; each square lies flat facing up, with
				// size used for both width and depth.
				Draw.ingame.SolidPlane(pos, new float3(0,1,0),  (float2) size, color);
			}
		}
		
		public void MarkRectangleOutline(Vector2Int position, Color color)
		{
			MarkRectangleOutline(position, _singlePositionBlockingPoints, color);
		}

		/// <summary>
		/// localBlockingPoints are offsets from position. Each corner starts at int extremes and a
		/// point replaces it only when it is at least as far toward that corner on both axes.
		/// </summary>
		public void MarkRectangleOutline(Vector2Int position, Vector2Int[] localBlockingPoints, Color color)
		{
			SetSpriteColor(Color.white);
			_containerTransform.gameObject.SetActive(true);
			_containerTransform.position = _converter.PointToWorld(position.ToInt2());

			Vector2Int minCoords = new Vector2Int(int.MaxValue, int.MaxValue);
			Vector2Int maxXCoords = new Vector2Int(int.MaxValue, int.MinValue);
			Vector2Int maxYCoords = new Vector2Int(int.MinValue, int.MaxValue);
			Vector2Int maxCoords = new Vector2Int(int.MinValue, int.MinValue);
			// For offsets (0,0), (1,0), (0,1), (1,1) at position (5,5), the corners come out as
			// bottom-left (5,5), top-left (5,6), bottom-right (6,5) and top-right (6,6). With an
			// empty array the corners keep their int.MaxValue and int.MinValue starting values.
			foreach (Vector2Int blockingPoint in localBlockingPoints.Select(x => position + x))
			{
				if (blockingPoint.x <= minCoords.x
				    && blockingPoint.y <= minCoords.y)
				{
					minCoords = blockingPoint;
				}

				if (blockingPoint.x <= maxXCoords.x
				    && blockingPoint.y >= maxXCoords.y)
				{
					maxXCoords = blockingPoint;
				}

				if (blockingPoint.x >= maxYCoords.x
				    && blockingPoint.y <= maxYCoords.y)
				{
					maxYCoords = blockingPoint;
				}

				if (blockingPoint.x >= maxCoords.x
				    && blockingPoint.y >= maxCoords.y)
				{
					maxCoords = blockingPoint;
				}
			}

			float markerHeightOffset = 0.1f;
			Vector3 bottomLeft = _converter.PointToWorld(minCoords.ToInt2());
			bottomLeft.y += markerHeightOffset;
			Vector3 topLeft = _converter.PointToWorld(maxXCoords.ToInt2());
			topLeft.y += markerHeightOffset;
			Vector3 bottomRight = _converter.PointToWorld(maxYCoords.ToInt2());
			bottomRight.y += markerHeightOffset;
			Vector3 topRight = _converter.PointToWorld(maxCoords.ToInt2());
			topRight.y += markerHeightOffset;

			_bottomLeftMarker.position = bottomLeft;
			_topLeftMarker.position = topLeft;
			_bottomRightMarker.position = bottomRight;
			_topRightMarker.position = topRight;

			// The caller's color is applied only after the container is active and every corner is
			// placed.
			SetSpriteColor(color);
			_containerTransform.transform.localScale = Vector3.one;
		}

		public void HideRectangle()
		{
			_containerTransform.gameObject.SetActive(false);
		}

		private void SetSpriteColor(Color color)
		{
			foreach (SpriteRenderer spriteRenderer in _spriteRenderers)
			{
				spriteRenderer.color = color;
			}
		}
	}
}
