/*
 * Previews the road tiles a stamp component would lay around its map entity, drawn as small flat
 * orange squares. RefreshData reads the stamp static data once and keeps it. It then centers the
 * gizmo and recomputes the world positions. CalculateRoadPositionsFromStamp expands each stamp
 * level into cartography updates and keeps one point per map position. DrawGizmo draws a plane at
 * each stored point. RoadPositions and StampComponent are protected, so a subclass can feed its
 * own stamp data through the same path.
 */
using System.Collections.Generic;
using Drawing;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Gamestate;
using Unity.Mathematics;
using UnityEngine;

namespace SongsOfConquest.LevelEditor.Gizmos
{
    public class StampComponentGizmo : AbtractMapEntityGizmo
    {
        private Color _roadColor = new(0.9f, 0.29f, 0f, 1f);
        private float2 _tileSize = new(0.25f, 0.25f);
        /// <summary>
        /// Holds the world positions from the last calculation. DrawGizmo reads this list on every
        /// draw without recomputing it.
        /// </summary>
        protected List<float3> RoadPositions = new();
        private float3 _planeNormal = new(0, 1, 0);
        protected StampComponentStaticData StampComponent;
        private AdventureMapEntities _stampBlueprint;
        private List<Fennelia.Cartography.CartographyValueUpdate> _cartographyValueUpdatesCachedList = new List<Fennelia.Cartography.CartographyValueUpdate>();
        
        public override bool CanDrawFor(IMapEntityComponentBlueprint blueprint)
        {
            if (blueprint == null || !blueprint.IsVisibleInLevelEditor)
            {
                return false;
            }
            return blueprint.GetType() == typeof(StampComponent);
        }

        public override void RefreshData(LevelEditorMapEntityViewHandler viewHandler)
        {
            // The static data is built only on the first refresh. Every later refresh of this
            // gizmo instance reuses it.
            if (StampComponent == null)
            {
                StampComponent componentBlueprint = viewHandler.Entity.Blueprint.GetComponentBlueprint<StampComponent>();
                StampComponent = componentBlueprint.CreateStaticData() as StampComponentStaticData;
            }

            TryPlaceInCenter(viewHandler);
            // The entity's position is converted to integer tile coordinates, because the stamps
            // are laid out on the tile grid.
            CalculateRoadPositionsFromStamp(StampComponent, viewHandler.Entity.Position.ToInt2());
        }

        protected void CalculateRoadPositionsFromStamp(StampComponentStaticData stampComponent, int2 entityPosition)
        {
            // The list is cleared first, so a hidden setting or a stamp with no levels leaves
            // nothing to draw.
            RoadPositions.Clear();
            if (GizmoSettings.IsVisible(GizmoDrawType.AutomaticallyGeneratedRoads) && stampComponent.levels != null && stampComponent.levels.Length > 0)
            {
                _cartographyValueUpdatesCachedList.Clear();
                _cartographyValueUpdatesCachedList = new List<Fennelia.Cartography.CartographyValueUpdate>();
                foreach (StampEntry levelStamp in stampComponent.levels)
                {
                    // Each level adds its updates for the entity's tile. The updates from all
                    // levels are pooled before duplicates are removed.
                    _cartographyValueUpdatesCachedList.AddRange(CommonStampComponent.CreateStamps((ushort)_stampBlueprint, new TeamState(-1, new ColorCollection(), 0, 1, string.Empty), entityPosition, levelStamp));
                }

                // DistinctBy keeps the first update for each position, so overlapping levels give
                // one square per tile. For example, two levels that both touch tile (4,7) produce
                // a single entry.
                foreach (Fennelia.Cartography.CartographyValueUpdate cartographyValueUpdate in _cartographyValueUpdatesCachedList.DistinctBy(x => x.position))
                {
                    float3 position = Converter.PointToWorld(cartographyValueUpdate.position);
                    // The point is raised 0.05 above its converted height, so the plane sits just
                    // above that surface instead of at the same height.
                    position.y += 0.05f;
                    RoadPositions.Add(position);
                }
            }
        }

        public override void DrawGizmo()
        {
            if (RoadPositions.Count > 0)
            {
                using (Draw.ingame.WithLineWidth(3))
                {
                    foreach (float3 roadPosition in RoadPositions)
                    {
                        Draw.ingame.SolidPlane(roadPosition, _planeNormal, _tileSize, _roadColor);
                    }
                }
            }
        }
    }
}
