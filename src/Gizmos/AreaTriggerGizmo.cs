/*
 * Draws the tiles covered by an area-trigger component as yellow wire squares in the level editor.
 * RefreshData reads the gizmo settings and the entity's overridable trigger data. It then converts
 * every grid point within the trigger distance to a world position and caches the list. DrawGizmo
 * only redraws that cached list, so RefreshData must run after any change for the drawing to
 * follow it.
 */
using System.Collections.Generic;
using Fennelia.Cartography;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using Unity.Mathematics;
using Zenject;
using Vector3 = UnityEngine.Vector3;

namespace SongsOfConquest.LevelEditor.Gizmos
{
	public class AreaTriggerGizmo : AbtractMapEntityGizmo
	{
		private readonly List<float3> _areaTriggerWorldPositions = new List<float3>();
		private readonly float2 _tileSize = new float2(1f, 1f);
		private readonly float3 _planeNormal = new float3(0, 1f, 0f);

		[Inject] private ICartographyConverter _converter;

		private bool _areaTriggerVisible;
		private bool _areaTriggerEnabled;
		
		public override bool CanDrawFor(IMapEntityComponentBlueprint blueprint)
		{
			// Matches only the exact AreaTriggerComponent type; a subclass returns a different
			// GetType() and is rejected.
			return blueprint != null && blueprint.GetType() == typeof(AreaTriggerComponent);
		}

		public override void RefreshData(LevelEditorMapEntityViewHandler viewHandler)
		{
			_areaTriggerVisible = GizmoSettings.IsVisible(GizmoDrawType.AreaTrigger);
			// Returning early keeps the enabled flag and cells from the previous refresh, but
			// DrawGizmo checks visibility first, so they are not drawn.
			if (!_areaTriggerVisible)
			{
				return;
			}

			// If the overridable data can't be created, nothing below runs and the flag and cells
			// from the previous refresh stay as they were.
			if (viewHandler.Entity.TryCreateOverridableDataForComponent<AreaTriggerComponent, AreaTriggerComponentOverridableData>(ObjectSerializer,
				    out var data))
			{
				TryPlaceInCenter(viewHandler);
				_areaTriggerEnabled = data.Enabled;
				SetAreaTriggerPositions(viewHandler.Entity.Position.ToInt2(), data.Distance);
			}
		}
		
		private void SetAreaTriggerPositions(int2 centerPos, float radius)
		{
			// Each call replaces the cached cells, so a smaller radius leaves no tiles from a
			// larger one behind.
			_areaTriggerWorldPositions.Clear();
			var areaPositions = _converter.PointsInCircle(centerPos, radius);
			foreach (var areaPosition in areaPositions)
			{
				var cell = _converter.PointToWorld(areaPosition);
				// Lifts each square 0.05 above the converted point so it sits just over the ground
				// position.
				cell.y += 0.05f;
				_areaTriggerWorldPositions.Add(cell);
			}
		}

		public override void DrawGizmo()
		{
			if (!_areaTriggerVisible || !_areaTriggerEnabled)
			{
				return;
			}
			
			using var lineWidthScope = Drawing.Draw.ingame.WithLineWidth(2);
			foreach (var pos in _areaTriggerWorldPositions)
			{
				Drawing.Draw.ingame.WirePlane(pos, _planeNormal, _tileSize, UnityEngine.Color.yellow);
			}			
		}
	}
}
