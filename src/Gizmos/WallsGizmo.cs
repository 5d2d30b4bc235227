/*
 * Previews the blocking tiles a wall would occupy around a map entity that has a walls component,
 * drawn as gray squares. RefreshData clears the old points and stops if the Walls gizmo is hidden.
 * It then reads the entity's overridable walls data and stops if wall construction is prevented.
 * Otherwise it stamps the shared DynamicWall blueprint at the entity's tile and keeps one point
 * per blocking tile. DrawGizmo draws whatever points the last refresh left.
 */
using System.Collections.Generic;
using Drawing;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Map;
using Unity.Mathematics;
using UnityEngine;

namespace SongsOfConquest.LevelEditor.Gizmos
{
    public class WallsGizmo : AbtractMapEntityGizmo
    {
        private List<float3> _wallPositions = new();
        private Color _wallColor = Color.gray;
        private float2 _tileSize = new(0.5f, 0.5f);
        private float3 _planeNormal = new(0, 1, 0);
        /// <summary>
        /// The field is static, so the DynamicWall stamp data is built once and shared by every
        /// WallsGizmo instance.
        /// </summary>
        private static StampComponentStaticData _stampComponent;
        private List<Fennelia.Cartography.CartographyValueUpdate> _cartographyValueUpdatesCachedList = new List<Fennelia.Cartography.CartographyValueUpdate>();

        public override bool CanDrawFor(IMapEntityComponentBlueprint blueprint)
        {
            if (blueprint == null || !blueprint.IsVisibleInLevelEditor)
            {
                return false;
            }
            return blueprint.GetType() == typeof(WallsComponent);
        }

        public override void RefreshData(LevelEditorMapEntityViewHandler viewHandler)
        {
            // The list is cleared before any early return, so a hidden setting or prevented walls
            // leave nothing to draw.
            _wallPositions.Clear();

            if (!GizmoSettings.IsVisible(GizmoDrawType.Walls))
            {
                return;
            }

            WallsComponentOverridableData wallsComponentOverridableData = viewHandler.Entity.Blueprint.GetComponentBlueprint<WallsComponent>().CreateOverridableData() as WallsComponentOverridableData;
            // Fills the data from the entity's own format, so the PreventWallsConstruction value
            // checked below is the one stored on this entity.
            viewHandler.Entity.Format.PopulateOverridableData(ObjectSerializer, wallsComponentOverridableData);
            // Centering happens before the prevention check, so the gizmo is repositioned even
            // when no walls will be drawn.
            TryPlaceInCenter(viewHandler);
            if (wallsComponentOverridableData.PreventWallsConstruction)
            {
                return;
            }

            if (_stampComponent == null)
            {
                // The wall shape comes from the DynamicWall blueprint in the manifest, not from
                // the entity's own blueprint.
                StampComponent componentBlueprint = Facade.MapEntities.MapEntityManifest.GetBlueprint((ushort)AdventureMapEntities.DynamicWall).GetComponentBlueprint<StampComponent>();
                _stampComponent = componentBlueprint.CreateStaticData() as StampComponentStaticData;
            }

            if (_stampComponent.walls != null && _stampComponent.walls.Length > 0)
            {
                _cartographyValueUpdatesCachedList.Clear();
                _cartographyValueUpdatesCachedList = new List<Fennelia.Cartography.CartographyValueUpdate>();
                foreach (StampEntry wall in _stampComponent.walls)
                {
                    // Each wall entry is stamped at the entity's tile, and the results of all
                    // entries are pooled before filtering.
                    _cartographyValueUpdatesCachedList.AddRange(CommonStampComponent.CreateStamps((ushort)AdventureMapEntities.DynamicWall, new TeamState(0, new ColorCollection(), 0, 1, string.Empty), viewHandler.Entity.Position.ToInt2(), wall, true, true, true, true, true, true, true));
                }

                // DistinctBy keeps only the first update per position, and that happens before the
                // blocking check. If the first update at a tile is non-blocking, the tile is
                // skipped even when a later update there blocks.
                foreach (Fennelia.Cartography.CartographyValueUpdate cartographyValueUpdate in _cartographyValueUpdatesCachedList.DistinctBy(x => x.position))
                {
                    if (cartographyValueUpdate.isBlocking)
                    {
                        float3 position = Converter.PointToWorld(cartographyValueUpdate.position);
                        // The point is lifted 0.05 above its converted height so the plane sits
                        // just above it.
                        position.y += 0.05f;
                        _wallPositions.Add(position);
                    }
                }
            }
        }

        public override void DrawGizmo()
        {
            if (_wallPositions.Count > 0)
            {
                using (Draw.ingame.WithLineWidth(3))
                {
                    foreach (float3 position in _wallPositions)
                    {
                        Draw.ingame.SolidPlane(position, _planeNormal, _tileSize, _wallColor);
                    }
                }
            }
        }
    }
}
