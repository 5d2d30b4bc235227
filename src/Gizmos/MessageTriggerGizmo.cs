/*
 * Draws every tile within a message trigger's distance as a yellow wire square in the level
 * editor; the class is marked obsolete in favour of AreaTrigger. RefreshData reads the trigger
 * data and caches the tile positions, and DrawGizmo outlines them. Neither method checks a gizmo
 * setting or an enabled flag, so the cached tiles are drawn whenever DrawGizmo runs.
 */
using System;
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
	[Obsolete("Use AreaTrigger instead.")]
	public class MessageTriggerGizmo : AbtractMapEntityGizmo
	{
		private readonly List<float3> _areaTriggerWorldPositions = new List<float3>();
		private readonly float2 _tileSize = new float2(1f, 1f);
		private readonly float3 _planeNormal = new float3(0, 1f, 0f);

		[Inject] private ICartographyConverter _converter;

		public override bool CanDrawFor(IMapEntityComponentBlueprint blueprint)
		{
			// Exact type match; subclasses of MessageTriggerComponent are rejected.
			return blueprint != null && blueprint.GetType() == typeof(MessageTriggerComponent);
		}

		public override void RefreshData(LevelEditorMapEntityViewHandler viewHandler)
		{
			var data = viewHandler.Entity.Blueprint.GetComponentBlueprint<MessageTriggerComponent>()
				.CreateOverridableData() as MessageTriggerComponentOverridableData;
			
			viewHandler.Entity.Format.PopulateOverridableData(ObjectSerializer, data);
			TryPlaceInCenter(viewHandler);
			SetAreaTriggerPositions(viewHandler.Entity.Position.ToInt2(), data.Distance);
		}
		
		private void SetAreaTriggerPositions(int2 centerPos, float radius)
		{
			// Cleared first so each refresh shows only the tiles for the current distance.
			_areaTriggerWorldPositions.Clear();
			var areaPositions = _converter.PointsInCircle(centerPos, radius);
			foreach (var areaPosition in areaPositions)
			{
				var cell = _converter.PointToWorld(areaPosition);
				// Lifted 0.05 above the converted point, as in the other trigger gizmos.
				cell.y += 0.05f;

				_areaTriggerWorldPositions.Add(cell);
			}
		}

		public override void DrawGizmo()
		{
			using (Drawing.Draw.ingame.WithLineWidth(2))
			{
				foreach (var pos in _areaTriggerWorldPositions)
				{
					Drawing.Draw.ingame.WirePlane(pos, _planeNormal, _tileSize, UnityEngine.Color.yellow);
				}
			}
		}
	}
}
