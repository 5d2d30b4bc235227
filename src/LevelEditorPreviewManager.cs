/*
 * Shows a ghost of the map entity the current tool would place at the hovered tile, with tinted
 * tiles marking where placement passes or fails. SetCurrentTile stores the tile and its world
 * position and then requests the current state. Entering DrawMapEntity builds or moves the
 * preview, and each tick's update draws the tile indicators. The preview object is kept across
 * hovers while the tool's value matches the blueprint it was built from, and is only repositioned.
 * Entering None destroys it.
 */
using System;
using System.Collections.Generic;
using Fennelia.Utilities;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Map;
using UnityEngine;
using Zenject;
using ComponentType = SongsOfConquest.Common.Entities.ComponentType;

namespace SongsOfConquest.LevelEditor
{
    public class LevelEditorPreviewManager : ILevelEditorPreviewManager, IInitializable, ITickable
    {
        /// <summary>
        /// The ghost sprites are opaque white, blocked tiles get a strong red tint (alpha 0.8), and
        /// placeable tiles a faint green one (alpha 0.1).
        /// </summary>
        private static Color MapEntityPreviewColor = new Color(1f, 1f, 1f, 1f);
        private static Color MapEntityNegativeHighlight = new Color(1f, 0f, 0f, 0.8f);
        private static Color MapEntityPositiveHighlight = new Color(0f, 1f, 0f, 0.1f);
        private static int DefaultLayer = LayerMask.NameToLayer("Default");
        
        public enum State
        {
            None,
            DrawMapEntity
        }
        
        /// <summary>
        /// Pairs a map tile with its world position, computed once through the render facade.
        /// </summary>
        private struct WorldPoint
        {
            public Vector2Int Point;
            public Vector3 Position;

            public Vector2Int AsOldPoint => new Vector2Int(Point.x, Point.y);
            
            public WorldPoint(Vector2Int point, Vector3 position)
            {
                Point = point;
                Position = position;
            }
        }
        
        private StateMachine<State> _stateMachine = new StateMachine<State>("LevelEditorPreviewManager", false);
        private Vector2Int _currentHoverTile;
        private bool _isCurrentlyOverUI;

        private WorldPoint _previousWorldPoint;
        private GameObject _mapEntityPreview;
        /// <summary>
        /// Blueprint value the current preview was built from, compared on each enter to decide
        /// whether to rebuild.
        /// </summary>
        private ushort _previousMapEntityBlueprint = ushort.MaxValue;
        /// <summary>
        /// Moves half a tile back on x and z and raises 0.1, so a tile at world (10, 0, 4) puts the
        /// object at (9.5, 0.1, 3.5).
        /// </summary>
        private Vector3 _prefabTileOffset = new Vector3(-0.5f, 0.1f, -0.5f);

        private IMapEntityManifest _mapEntityManifest;
        private ILevelEditorFacade _facade;
        private IToolbox _toolbox;
        private ILevelEditorMapEntityCache _mapEntityCache;
        
        /// <summary>
        /// One part of the previewed entity: its blueprint and its tile offset from the hovered
        /// anchor tile.
        /// </summary>
        private struct ActiveBlueprint
        {
            public Vector2Int RelativePosition;
            public IMapEntityBlueprint Blueprint;
        }
        
        private List<ActiveBlueprint> _activeBlueprints = new List<ActiveBlueprint>();
        /// <summary>
        /// Tiles to tint, rebuilt on each enter and drawn on each tick.
        /// </summary>
        private List<(Vector3 worldPosition, Color tint)> _tileIndicators = new();

        public LevelEditorPreviewManager(
            IMapEntityManifest mapEntityManifest,
            ILevelEditorFacade facade,
            IToolbox toolbox,
            ILevelEditorMapEntityCache mapEntityCache)
        {
            _mapEntityManifest = mapEntityManifest;
            _facade = facade;
            _toolbox = toolbox;
            _mapEntityCache = mapEntityCache;
            // None has only an enter handler. DrawMapEntity adds a per-tick update and has no exit
            // handler.
            _stateMachine?.RegisterState(State.None, HandleNoneEnter, null, null);
            _stateMachine?.RegisterState(State.DrawMapEntity, HandleDrawMapEntityEnter, HandleDrawMapEntityUpdate, null);
        }

        public void Initialize()
        {
            _stateMachine.ChangeState(State.None);
        }

        public void Tick()
        {
            _stateMachine.Update();
        }

        public void SetCurrentTile(Vector2Int currentTile, bool isCurrentlyOverUI)
        {
            _currentHoverTile = currentTile;
            _isCurrentlyOverUI = isCurrentlyOverUI;
            // The world position is computed here so that the enter handler can place the preview
            // without another conversion.
            _previousWorldPoint = new WorldPoint(currentTile, _facade.Render.PointToWorld(currentTile));
            _stateMachine.ChangeState(_stateMachine.CurrentStateType);
        }

        public void SetState(State state)
        {
            // Unlike SetCurrentTile, this skips the request when the state is unchanged.
            if (_stateMachine.CurrentStateType != state)
            {
                _stateMachine.ChangeState(state);
            }
        }

        private void HandleNoneEnter()
        {
            DestroyMapEntityPreview();
        }

        private void HandleDrawMapEntityEnter()
        {
            ILevelEditorMapEntity mapEntityAtPoint = _facade.MapEntities.GetAt(_currentHoverTile);
            // No preview is shown while the pointer is over UI or over a tile that already holds
            // an entity.
            if (_isCurrentlyOverUI || mapEntityAtPoint != null)
            {
                DestroyMapEntityPreview();
                return;
            }
            
            // When the tool is not a draw-value tool, the cast gives null, and PreviewMapEntity
            // then destroys the preview.
            PreviewMapEntity(_toolbox.GetTool(_toolbox.Tool) as IDrawValueTool, _previousWorldPoint);
        }

        private void HandleDrawMapEntityUpdate()
        {
            foreach (var previewTile in _tileIndicators)
            {
                Vector3 pos = previewTile.worldPosition;
                // Raised 0.05 above the tile position.
                pos.y += 0.05f;
                
                // Draws a one-unit, upward-facing plane in the tile's tint. It is issued from the
                // update handler every tick, not stored.
                Drawing.Draw.ingame.SolidPlane(pos, new Vector3(0f, 1f, 0f), 1f, previewTile.tint);
            }
        }

        private void PreviewMapEntity(IDrawValueTool currentTool, WorldPoint worldPoint)
        {
            var mapEntityTool = currentTool as IDrawMapEntityTool;
            if (mapEntityTool != null)
            {
                // A changed tool value means a different entity, so the old ghost is rebuilt.
                if (_mapEntityPreview != null && mapEntityTool.Value != _previousMapEntityBlueprint)
                {
                    DestroyMapEntityPreview();
                }

                if (_mapEntityPreview == null)
                {
                    _mapEntityPreview = new GameObject("Map Entity Preview");
                    _mapEntityPreview.transform.position = worldPoint.Position + _prefabTileOffset;
                    
                    // For an unknown blueprint, an empty root is still kept and its value
                    // recorded, so no rebuild happens until the value changes.
                    if (_mapEntityManifest.ContainsBlueprint((ushort)mapEntityTool.Value))
                    {
                        // Each format carries an id and tile coordinates, and the preview builds
                        // one part per format.
                        var mapEntityFormats = _facade.MapEntities.Create(worldPoint.Point, (ushort)mapEntityTool.Value).GetAllFormats();
                        
                        foreach (var mapEntityFormat in mapEntityFormats)
                        {
                            // Format coordinates are converted to int tile coordinates.
                            Vector2Int mapEntityFormatPoint = new Vector2Int((int)mapEntityFormat.X, (int)mapEntityFormat.Y);
                            IMapEntityBlueprint entityBlueprint = null;
                            if (_mapEntityManifest.ContainsBlueprint(mapEntityFormat.Id))
                            {
                                entityBlueprint = _mapEntityManifest.GetBlueprint(mapEntityFormat.Id);
                            }

                            if (entityBlueprint != null)
                            {
                                if (entityBlueprint.HasComponentBlueprint<ViewComponent>())
                                {
                                    // Instantiates the editor view prefab under the root, resets
                                    // its local transform, then places it on its own format tile
                                    // using the same offset as the root.
                                    GameObject prefab = UnityEngine.Object.Instantiate(
                                        original: entityBlueprint.GetComponentBlueprint<ViewComponent>().GetPrefab(ViewComponent.ViewType.Editor),
                                        parent: _mapEntityPreview.transform,
                                        instantiateInWorldSpace: true);
                                    prefab.transform.localPosition = Vector3.zero;
                                    prefab.transform.localRotation = Quaternion.identity;
                                    prefab.transform.localScale = Vector3.one;
                                    prefab.transform.position = _facade.Render.PointToWorld(mapEntityFormatPoint) + _prefabTileOffset;

                                    // Tints every Default-layer sprite under the whole root.
                                    // Because this runs after each prefab, earlier parts are
                                    // tinted again.
                                    foreach (var spriteRenderer in _mapEntityPreview.transform.GetComponentsInChildren<SpriteRenderer>())
                                    {
                                        if (spriteRenderer.gameObject.layer == DefaultLayer)
                                        {
                                            spriteRenderer.color = MapEntityPreviewColor;
                                        }
                                    }
                                }

                                // Recorded even without a view component, because the placement
                                // highlights below need every part.
                                _activeBlueprints.Add(new ActiveBlueprint()
                                {
                                    RelativePosition = mapEntityFormatPoint - worldPoint.Point,
                                    Blueprint = entityBlueprint,
                                });
                            }
                        }
                    }
                    
                    _previousMapEntityBlueprint = (ushort)mapEntityTool.Value;
                }

                if (_mapEntityPreview != null)
                {
                    // The indicators are recomputed for the current anchor on every enter.
                    _tileIndicators.Clear();

                    var localOffset = _prefabTileOffset;

                    // The set is shared across all parts, so the anchor check in
                    // AddHighlightsForBlueprint skips tiles already covered by any earlier part.
                    var highlightPoints = new HashSet<Vector2Int>();
                    for (int i = 0; i < _activeBlueprints.Count; i++)
                    {
                        var blueprint = _activeBlueprints[i];

                        // Once any part is an item, the offset stays zero for the root. For
                        // example, an item anchored at world (10, 0, 4) puts the root at (10, 0,
                        // 4) instead of (9.5, 0.1, 3.5).
                        if (blueprint.Blueprint.Category == MapEntityCategory.Item)
                        {
                            localOffset = Vector3.zero;
                        }

                        // Relative offsets are reapplied to the current anchor, which lets a kept
                        // preview follow the hover.
                        var point = worldPoint.Point + blueprint.RelativePosition;
                        AddHighlightsForBlueprint(new WorldPoint(point, _facade.Render.PointToWorld(point)), blueprint.Blueprint, highlightPoints);
                    }
                    
                    _mapEntityPreview.transform.position = worldPoint.Position + localOffset;
                }
            }
            else
            {
                DestroyMapEntityPreview();
            }
        }

        private void AddHighlightsForBlueprint(WorldPoint worldPoint, IMapEntityBlueprint blueprint, HashSet<Vector2Int> points)
        {
            // Each interaction point gets a green tint where CanDraw reports success and red
            // otherwise, and is recorded in points.
            if (blueprint.HasComponentBlueprint<InteractableComponent>())
            {
                InteractableComponent interactableComponent = blueprint.GetComponentBlueprint<InteractableComponent>();
                DrawMapEntityTool.DrawResult drawResult = DrawMapEntityTool.CanDraw(worldPoint.Point, interactableComponent.LocalInteractionPoints, _mapEntityCache, _facade.CurrentContext);
                for (int i = 0; i < drawResult.Points.Length; i++)
                {
                    var drawResultPoint = drawResult.Points[i];
                    
                    points.Add(drawResultPoint.Point);
                    _tileIndicators.Add((_facade.Render.PointToWorld(drawResultPoint.Point), drawResultPoint.Success ? MapEntityPositiveHighlight : MapEntityNegativeHighlight));
                }
            }

            // The blocking points are checked and tinted the same way as the interaction points.
            if (blueprint.HasComponentBlueprint<LocationComponent>())
            {
                LocationComponent locationComponent = blueprint.GetComponentBlueprint<LocationComponent>();
                DrawMapEntityTool.DrawResult drawResult = DrawMapEntityTool.CanDraw(worldPoint.Point, locationComponent.LocalBlockingPoints.ToArray(), _mapEntityCache, _facade.CurrentContext);
                for (int i = 0; i < drawResult.Points.Length; i++)
                {
                    var drawResultPoint = drawResult.Points[i];
                    
                    points.Add(drawResultPoint.Point);
                    _tileIndicators.Add((_facade.Render.PointToWorld(drawResultPoint.Point), drawResultPoint.Success ? MapEntityPositiveHighlight : MapEntityNegativeHighlight));
                }
            }

            // An anchor that no component covered is tinted red only if it lies inside the map and
            // the cache holds a non-zero value or an interaction point there.
            if (!points.Contains(worldPoint.Point))
            {
                if (IsWithinMap(worldPoint.Point) && (_mapEntityCache.GetValue(worldPoint.AsOldPoint) != 0 || _mapEntityCache.IsInteractionPoint(worldPoint.AsOldPoint)))
                {
                    _tileIndicators.Add((worldPoint.Position, MapEntityNegativeHighlight));
                }
            }
        }

        private void DestroyMapEntityPreview()
        {
            // Parts are cleared only together with the root, but the indicators are cleared on
            // every call.
            if (_mapEntityPreview != null)
            {
                UnityEngine.Object.Destroy(_mapEntityPreview.gameObject);
                _activeBlueprints.Clear();
                _mapEntityPreview = null;
            }
            _tileIndicators.Clear();
        }

        /// <summary>
        /// Bounds are half-open: with a map width of 64, x = 63 is inside and x = 64 is outside.
        /// </summary>
        private bool IsWithinMap(Vector2Int point)
        {
            if (point.x >= 0 && point.x < _facade.Serialization.GetMap().Metadata.Size.x &&
                point.y >= 0 && point.y < _facade.Serialization.GetMap().Metadata.Size.y)
            {
                return true;
            }

            return false;
        }
    }
}
