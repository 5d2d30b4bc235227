/*
 * Shows a hostile army in the level editor in three ways: its gold value as a floating label, its
 * zone of control as a 3x3 block of red wire squares, and an optional yellow area-trigger region
 * outside that block. RefreshData handles both random and fixed hostiles, computes the value, and
 * caches world positions for both tile sets. DrawGizmo only replays those cached lists according
 * to the flags RefreshData set. When an entity has both components, the random-hostile branch is
 * taken.
 */
using System.Collections.Generic;
using System.Linq;
using Fennelia.Cartography;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using TMPro;
using Unity.Mathematics;
using UnityEngine;
using Zenject;
using Object = UnityEngine.Object;

namespace SongsOfConquest.LevelEditor.Gizmos
{
	public class HostileGizmo : AbtractMapEntityGizmo
	{
		private readonly float2 _tileSize = new(1f, 1f);
		private readonly float3 _planeNormal = new(0, 1f, 0f);

		/// <summary>
		/// Offsets for the entity's tile and its eight neighbours; the zero offset is included, so
		/// the zone of control covers nine tiles.
		/// </summary>
		private readonly float2[] _allNeighbours = 
		{
			//row -1
			new(-1,   1),
			new(0,    1),
			new(1,    1),
			//row 0
			new(-1,   0),
			new(0,    0),
			new(1,    0),
			//row 1
			new(-1,  -1),
			new(0,   -1),
			new(1,   -1)
		};
		
		private readonly List<float3> _zoneOfControlWorldPositions = new();
		private readonly List<float3> _areaTriggerWorldPositions = new List<float3>();   

		[SerializeField]
		private TextMeshPro _text;

		[Inject]
		private IFactionLookup _factionLookup;

		[Inject]
		private ICartographyConverter _converter;

		/// <summary>
		/// Static, so every hostile gizmo shares this one colour value.
		/// </summary>
		private static Color _zoneOfControlColor = new(0.8f, 0f, 0f, 0.6f);
		private bool _shouldShowZoneOfControl = true;
		private float2 _currentPosition;

		private bool _areaTriggerEnabled;

		public override bool CanDrawFor(IMapEntityComponentBlueprint blueprint)
		{
			return blueprint != null && (blueprint.GetType() == typeof(IsHostileComponent) || blueprint.GetType() == typeof(IsRandomHostileComponent));
		}

		public override void RefreshData(LevelEditorMapEntityViewHandler viewHandler)
		{
			// Reset on every refresh; only SetAreaTriggerEnabled turns it back on, so a trigger
			// that is no longer Enabled stops being drawn.
			_areaTriggerEnabled = false;

			TryPlaceInCenter(viewHandler);
			_currentPosition = viewHandler.Entity.Position.ToInt2();

			var goldAmount = 0;

			if (viewHandler.Entity.Blueprint.HasComponentBlueprint<IsRandomHostileComponent>())
			{
				var randomHostile = viewHandler.Entity.Blueprint.GetComponentBlueprint<IsRandomHostileComponent>()
					.CreateOverridableData() as IsRandomHostileComponentOverridableData;

				viewHandler.Entity.Format.PopulateOverridableData(ObjectSerializer, randomHostile);
				// A random hostile's value is its random troop reference's goldValue, and null
				// data yields 0.
				goldAmount = randomHostile?.RandomTroopReference.goldValue ?? 0;

				// The null-conditional makes this comparison false when the data is null, so no
				// trigger is set up in that case.
				if (randomHostile?.AreaTrigger.State == CommanderTriggerState.Enabled)
				{
					SetAreaTriggerEnabled(viewHandler.Entity.Position.ToInt2(), randomHostile.AreaTrigger.Distance);
				}
			}
			else if (viewHandler.Entity.Blueprint.HasComponentBlueprint<IsHostileComponent>())
			{
				var hostile = viewHandler.Entity.Blueprint.GetComponentBlueprint<IsHostileComponent>()
					.CreateOverridableData() as IsHostileComponentOverridableData;
				
				viewHandler.Entity.Format.PopulateOverridableData(ObjectSerializer, hostile);
				var foundTroops = new List<TroopReference>();
				
				if (hostile is not null)
				{
					// A slot counts only if it has a positive size and a unit the faction lookup
					// resolves; empty or unknown slots add nothing to the value.
					if (hostile.Troop1.Size > 0 && _factionLookup.GetUnit(hostile.Troop1) is not null)
						foundTroops.Add(hostile.Troop1);
					if (hostile.Troop2.Size > 0 && _factionLookup.GetUnit(hostile.Troop2) is not null)
						foundTroops.Add(hostile.Troop2);
					if (hostile.Troop3.Size > 0 && _factionLookup.GetUnit(hostile.Troop3) is not null)
						foundTroops.Add(hostile.Troop3);
					if (hostile.Troop4.Size > 0 && _factionLookup.GetUnit(hostile.Troop4) is not null)
						foundTroops.Add(hostile.Troop4);
					if (hostile.Troop5.Size > 0 && _factionLookup.GetUnit(hostile.Troop5) is not null)
						foundTroops.Add(hostile.Troop5);
					if (hostile.Troop6.Size > 0 && _factionLookup.GetUnit(hostile.Troop6) is not null)
						foundTroops.Add(hostile.Troop6);
					if (hostile.Troop7.Size > 0 && _factionLookup.GetUnit(hostile.Troop7) is not null)
						foundTroops.Add(hostile.Troop7);
					if (hostile.Troop8.Size > 0 && _factionLookup.GetUnit(hostile.Troop8) is not null)
						foundTroops.Add(hostile.Troop8);
					if (hostile.Troop9.Size > 0 && _factionLookup.GetUnit(hostile.Troop9) is not null)
						foundTroops.Add(hostile.Troop9);

					if (hostile.AreaTrigger.State == CommanderTriggerState.Enabled)
						SetAreaTriggerEnabled(viewHandler.Entity.Position.ToInt2(), hostile.AreaTrigger.Distance);
				}
				
				// Sums each troop's value for its size; with no valid slots the sum is 0.
				goldAmount = foundTroops.Sum(troop => _factionLookup.GetTroopValue(troop, troop.Size));
			}

			// The amount is written every time, even while the ArmyValue setting keeps the label
			// hidden.
			_text.text = $"{goldAmount} <sprite name=Icons-Font-ResourceIconGold>";
			_text.gameObject.SetActive(GizmoSettings.IsVisible(GizmoDrawType.ArmyValue));
			
			_zoneOfControlWorldPositions.Clear();
			foreach (var neighbour in _allNeighbours)
			{
				// The position plus each offset gives the nine tiles around the entity; for
				// example, an entity at (5,5) covers (4,4) through (6,6).
				var cell = _converter.PointToWorld(_currentPosition + neighbour);
				// Lifted 0.06, slightly above the 0.05 used for trigger tiles.
				cell.y += 0.06f;

				_zoneOfControlWorldPositions.Add(cell);
			}

			_shouldShowZoneOfControl = GizmoSettings.IsVisible(GizmoDrawType.ZoneOfControl);
		}

		private void SetAreaTriggerEnabled(int2 centerPos, float radius)
		{
			_areaTriggerEnabled = true;
			_areaTriggerWorldPositions.Clear();
			var areaPositions = _converter.PointsInCircle(centerPos, radius);
			foreach (var areaPosition in areaPositions)
			{
				// A point within one tile of the centre on both axes lies in the 3x3 zone of
				// control. For example, with centre (10,10), (11,9) is skipped and (12,10) is
				// kept.
				var xDist = math.abs(centerPos.x - areaPosition.x);
				var yDist = math.abs(centerPos.y - areaPosition.y);

				//don't draw inside the zoc without need
				if (xDist <= 1 && yDist <= 1)
				{
					continue;
				}

				var cell = _converter.PointToWorld(areaPosition);
				cell.y += 0.05f;

				_areaTriggerWorldPositions.Add(cell);
			}
		}

		public override void DrawGizmo()
		{
			if (_areaTriggerEnabled)
			{
				using (Drawing.Draw.ingame.WithLineWidth(2))
				{
					foreach (var pos in _areaTriggerWorldPositions)
					{
						Drawing.Draw.ingame.WirePlane(pos, _planeNormal, _tileSize, UnityEngine.Color.yellow);
					}
				}
			}

			if (_shouldShowZoneOfControl)
			{
				// Zone-of-control squares use width 3, one wider than the trigger squares.
				using (Drawing.Draw.ingame.WithLineWidth(3))
				{
					foreach (var pos in _zoneOfControlWorldPositions)
					{
						Drawing.Draw.ingame.WirePlane(pos, _planeNormal, _tileSize, _zoneOfControlColor);
					}
				}
			}
		}
	}
}
