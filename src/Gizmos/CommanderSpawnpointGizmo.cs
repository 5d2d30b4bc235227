/*
 * Draws the tiles covered by a commander spawnpoint's area triggers as yellow wire squares in the
 * level editor. RefreshData reads the spawnpoint data and fills the cell list from the AreaTrigger
 * when it is Enabled. It also fills the list from each InsideArea entry in Triggers whose state is
 * not Disabled. DrawGizmo outlines whatever that list holds when the AreaTrigger setting is
 * visible.
 */
using System.Collections.Generic;
using Fennelia.Cartography;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using TMPro;
using Unity.Mathematics;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor.Gizmos
{
	public class CommanderSpawnpointGizmo : AbtractMapEntityGizmo
	{
		private readonly List<float3> _areaTriggerWorldPositions = new List<float3>();
		private readonly float2 _tileSize = new float2(1f, 1f);
		private readonly float3 _planeNormal = new float3(0, 1f, 0f);

		[Inject] private ICartographyConverter _converter;

		private bool _areaTriggerVisible;
	
		public override bool CanDrawFor(IMapEntityComponentBlueprint blueprint)
		{
			return blueprint != null && blueprint.GetType() == typeof(CommanderSpawnpointComponent);
		}

		public override void RefreshData(LevelEditorMapEntityViewHandler viewHandler)
		{
			var data = viewHandler.Entity.Blueprint.GetComponentBlueprint<CommanderSpawnpointComponent>()
				.CreateOverridableData() as CommanderSpawnpointComponentOverridableData;
            
			viewHandler.Entity.Format.PopulateOverridableData(ObjectSerializer, data);
			TryPlaceInCenter(viewHandler);

			_areaTriggerVisible = GizmoSettings.IsVisible(GizmoDrawType.AreaTrigger);

			// Clearing up front means a disabled trigger or a hidden setting leaves nothing from
			// an earlier refresh to draw.
			_areaTriggerWorldPositions.Clear();
			if (_areaTriggerVisible && data.AreaTrigger.State == CommanderTriggerState.Enabled)
			{
				SetAreaTriggerPositions(viewHandler.Entity.Position.ToInt2(), data.AreaTrigger.Distance);
			}

			if (_areaTriggerVisible)
			{
				// SetAreaTriggerPositions clears the list on every call, so the last qualifying
				// entry in Triggers order is the one that stays. Any qualifying InsideArea entry
				// also replaces the cells set from AreaTrigger above.
				foreach (var trigger in data.Triggers)
				{
					if (trigger.State == CommanderTriggerState.Disabled)
					{
						continue;
					}

					if (trigger.Type == CommanderTriggerType.InsideArea)
					{
						SetAreaTriggerPositions(viewHandler.Entity.Position.ToInt2(), trigger.Distance);
					}
				}
			}
		}

		private void SetAreaTriggerPositions(int2 centerPos, float radius)
		{
			_areaTriggerWorldPositions.Clear();
			var areaPositions = _converter.PointsInCircle(centerPos, radius);
			foreach (var areaPosition in areaPositions)
			{
				var cell = _converter.PointToWorld(areaPosition);
				// Lifts each square 0.05 above the converted point.
				cell.y += 0.05f;

				_areaTriggerWorldPositions.Add(cell);
			}
		}

		public override void DrawGizmo()
		{
			if (!_areaTriggerVisible)
			{
				return;
			}
			
			using var lineWidthScope = Drawing.Draw.ingame.WithLineWidth(2);
			foreach (var pos in _areaTriggerWorldPositions)
			{
				Drawing.Draw.ingame.WirePlane(pos, _planeNormal, _tileSize, Color.yellow);
			}
		}
	}
}
