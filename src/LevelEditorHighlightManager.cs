/*
 * Drives the level editor's hover feedback through a small state machine that is ticked every
 * frame. The three states are plain tile outlines, entity outlines that follow the camera tool's
 * selection, and a filled preview of the brush footprint. SetCurrentTile stores the hovered tile
 * and its mirrored copies, then requests the current state again so its enter handler can rebuild
 * the markers from the new hover data. Tile markers come from a pool that Initialize creates, so
 * Initialize must run before any hover or state call. Entity outlines and selection markers are
 * handed to the highlight utility, and both tracked entity ids use -1 to mean no entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Drawing;
using Fennelia.Cartography;
using Fennelia.Utilities;
using SongsOfConquest.Client.Adventure;
using Unity.Mathematics;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class LevelEditorHighlightManager : ILevelEditorHighlightManager, IInitializable, IDisposable, ITickable
    {
        [Serializable]
        public class Settings
        {
            public LevelEditorTileMarker TileSelectionMarker;
        }
        
        public enum State
        {
            None,
            HighlightMapEntities,
            DrawWithBrushSize
        }
        
        private StateMachine<State> _stateMachine = new StateMachine<State>("LevelEditorHighlightManager: Outlines", true);
        
        private IMapEntityHighlightUtility _mapEntityHighlightUtility;
        private ILevelEditorFacade _facade;
        private ICameraTool _cameraTool;
        private Settings _settings;
        private DiContainer _container;
        private IToolbox _toolbox;
        private ICartographyConverter _converter;
        private IMirrorMode _mirrorModeManager;

        /// <summary>
        /// The hovered tile plus the positions mirror mode derives from it. Stays null until the
        /// first SetCurrentTile call.
        /// </summary>
        private Vector2Int[] _currentHoverTiles;
        private bool _isCurrentlyOverUI;
        /// <summary>
        /// Entity carrying the white hover outline, or -1 when there is none.
        /// </summary>
        private int _currentHighlightedObjectId = -1;
        /// <summary>
        /// Entity carrying the yellow selection outline, or -1 when there is none. It is cleared
        /// and reapplied on every UpdateHoverOutlines call.
        /// </summary>
        private int _selectedMapEntityId = -1;

        private IDrawValueTool _currentDrawTool;
        
        private SimpleGameObjectPool<LevelEditorTileMarker> _tileMarkerPool;
        private GameObject _tileMarkerPoolParent;
        /// <summary>
        /// Set to -1 on entering brush mode, so the first update sees a size change and rebuilds,
        /// unless the tool size is itself -1.
        /// </summary>
        private int _currentBrushSize;
        /// <summary>
        /// Holds one list of world positions per hover tile. Entry i belongs to pool marker i,
        /// because the two are filled in the same loop.
        /// </summary>
        private List<List<float3>> _currentBrushPositions = new List<List<float3>>();
        private Vector2Int _currentTile;
        
        /// <summary>
        /// Translucent grey fill for the brush footprint.
        /// </summary>
        private Color _drawWithBrushColor = new Color(0.7f, 0.7f, 0.7f, 0.5f);
        
        public LevelEditorHighlightManager(
            IMapEntityHighlightUtility mapEntityHighlightUtility,
            ILevelEditorFacade facade,
            ICameraTool cameraTool,
            Settings settings,
            DiContainer container,
            IToolbox toolbox,
            ICartographyConverter converter,
            IMirrorMode mirrorModeManager)
        {
            _mapEntityHighlightUtility = mapEntityHighlightUtility;
            _facade = facade;
            _cameraTool = cameraTool;
            _settings = settings;
            _container = container;
            _toolbox = toolbox;
            _converter = converter;
            _mirrorModeManager = mirrorModeManager;

            // Handlers are passed as enter, update, exit. None has only an enter handler,
            // HighlightMapEntities adds an exit handler to unsubscribe, and DrawWithBrushSize adds
            // a per-tick update.
            _stateMachine?.RegisterState(State.None, HandleNoneEnter, null, null);
            _stateMachine?.RegisterState(State.HighlightMapEntities, HighlightMapEntitiesEnter, null, HighlightMapEntitiesExit);
            _stateMachine?.RegisterState(State.DrawWithBrushSize, DrawWithBrushSizeEnter, DrawWithBrushSizeUpdate, null);
        }

        public void Initialize()
        {
            // Parent object that groups the pooled markers. Dispose destroys it.
            _tileMarkerPoolParent = new GameObject("LevelEditorTileMarkerParent");
            _tileMarkerPool = new SimpleGameObjectPool<LevelEditorTileMarker>(_settings.TileSelectionMarker, _tileMarkerPoolParent.transform, _container);
            
            _stateMachine.ChangeState(State.None);
        }

        public void Tick()
        {
            _stateMachine.Update();
        }

        public void Dispose()
        {
            // Markers are despawned before their parent object is destroyed.
            _tileMarkerPool.DespawnAll();
            
            if (_tileMarkerPoolParent != null)
            {
                UnityEngine.Object.Destroy(_tileMarkerPoolParent);
            }
        }

        public void SetCurrentTile(Vector2Int currentTile, bool isCurrentlyOverUI)
        {
            _currentTile = currentTile;
            // The mirrored positions are computed against the current map size, so with mirroring
            // on, one hover yields several tiles.
            _currentHoverTiles = _mirrorModeManager.GetPositions(currentTile, _facade.Serialization.GetMap().Metadata.Size);
            _isCurrentlyOverUI = isCurrentlyOverUI;
            _stateMachine.ChangeState(_stateMachine.CurrentStateType);
        }

        public void SetState(State state)
        {
            _stateMachine.ChangeState(state);
        }

        private void HandleNoneEnter()
        {
            // Drops any leftover white hover outline. _selectedMapEntityId is not touched here.
            if (_currentHighlightedObjectId != -1)
            {
                _mapEntityHighlightUtility.ClearOutline(_currentHighlightedObjectId);
                _mapEntityHighlightUtility.ClearSelectionMarkers();
                _currentHighlightedObjectId = -1;
            }

            // Passing true outlines the full footprint of any entity under a hover tile, instead
            // of only the tile.
            HighlightTilesOnHover(true);
        }

        private void DrawWithBrushSizeEnter()
        {
            // This is null when the active tool is not a draw-value tool, and then the update
            // handler does nothing.
            _currentDrawTool = _toolbox.GetTool(_toolbox.Tool) as IDrawValueTool;

            // Markers are only hidden here. The first update despawns them once it sees the size
            // change.
            foreach (var marker in _tileMarkerPool.ActiveEntries)
            {
                marker.HideRectangle();
            }

            _currentBrushSize = -1;
            _currentBrushPositions.Clear();
        }

        private void DrawWithBrushSizeUpdate()
        {
            if (_currentDrawTool != null)
            {
                // The footprint is recomputed only when the brush size changes. Otherwise the
                // cached positions are reused.
                if (_currentBrushSize != _currentDrawTool.Size)
                {
                    _currentBrushSize = _currentDrawTool.Size;

                    _tileMarkerPool.DespawnAll();
                    _currentBrushPositions.Clear();

                    foreach (var hoverTile in _currentHoverTiles)
                    {
                        var positions = new List<float3>();
                        // The radius is the brush size minus one, so size 3 asks the converter for
                        // the points within radius 2 of each hover tile. Those points are then
                        // turned into world positions.
                        positions.AddRange(_converter.PointsInCircle(hoverTile.ToInt2(), _currentBrushSize - 1).Select(x => _converter.PointToWorld(x)));

                        _currentBrushPositions.Add(positions);
                        _tileMarkerPool.Spawn().MarkFilledRectangleUpdate(positions, 1f, _drawWithBrushColor);
                    }
                }

                // The fill is reissued every tick for each marker, using the positions list with
                // the same index.
                for (int i = 0; i < _tileMarkerPool.ActiveEntries.Count; i++)
                {
                    _tileMarkerPool.ActiveEntries[i].MarkFilledRectangleUpdate(_currentBrushPositions[i], 1f, _drawWithBrushColor);
                }
            }
        }

        private void HighlightMapEntitiesEnter()
        {
            // Each selection change re-runs the outline logic until the exit handler unsubscribes.
            _cameraTool.OnSelectedEntityChanged += UpdateHoverOutlines;
            
            UpdateHoverOutlines();
            // Passing false gives tiles under an entity a hidden marker, because the entity
            // outline already marks them.
            HighlightTilesOnHover(false);
        }

        private void HighlightMapEntitiesExit()
        {
            _cameraTool.OnSelectedEntityChanged -= UpdateHoverOutlines;
        }

        private void HighlightTilesOnHover(bool highlightEntities)
        {
            if (_currentHoverTiles != null)
            {
                // Every call replaces all markers, spawning exactly one per hover tile.
                _tileMarkerPool.DespawnAll();
                
                foreach (var hoverTile in _currentHoverTiles)
                {
                    ILevelEditorMapEntity mapEntity;
                    if (TryGetMapEntityAtPoint(hoverTile, out mapEntity))
                    {
                        if (highlightEntities)
                        {
                            // Outlines the entity footprint: its position plus its local blocking
                            // points.
                            _tileMarkerPool.Spawn().MarkRectangleOutline(mapEntity.Position, mapEntity.GetLocalBlockingPoints(), Color.white);
                        }
                        else
                        {
                            // A marker is still spawned, but hidden, so the count stays at one per
                            // hover tile.
                            _tileMarkerPool.Spawn().HideRectangle();
                        }
                    }
                    else
                    {
                        _tileMarkerPool.Spawn().MarkRectangleOutline(hoverTile, Color.white);
                    }
                }
            }
        }

        private void UpdateHoverOutlines()
        {
            // Over UI, the existing outlines stay as they are.
            if (_isCurrentlyOverUI)
            {
                return;
            }

            // The previous yellow outline is removed first, so a changed selection does not leave
            // the old entity outlined. The block at the end puts back the current one.
            if (_selectedMapEntityId != -1)
            {
                _mapEntityHighlightUtility.ClearOutline(_selectedMapEntityId);
                _mapEntityHighlightUtility.ClearSelectionMarkers();
                _selectedMapEntityId = -1;
            }

            ILevelEditorMapEntity mapEntity;
            if (TryGetMapEntityAtPoint(_currentTile, out mapEntity))
            {
                // When the hovered entity is the selected one, the white hover outline is dropped
                // so that only the yellow selection outline shows.
                if (_cameraTool.SelectedEntity == mapEntity)
                {
                    if (_currentHighlightedObjectId != -1)
                    {
                        _mapEntityHighlightUtility.ClearOutline(_currentHighlightedObjectId);
                        _currentHighlightedObjectId = -1;
                    }
                }
                else if (_currentHighlightedObjectId != mapEntity.Id)
                {
                    // Safe to call when the id is -1, because the utility's ClearOutline ignores
                    // ids it has not outlined.
                    _mapEntityHighlightUtility.ClearOutline(_currentHighlightedObjectId);
                    _currentHighlightedObjectId = mapEntity.Id;
                    _mapEntityHighlightUtility.SetOutline(mapEntity.Id, Color.white);
                    _mapEntityHighlightUtility.SetSelectionMarkers(mapEntity.Id);
                }
            }
            else
            {
                if (_currentHighlightedObjectId != -1)
                {
                    _mapEntityHighlightUtility.ClearOutline(_currentHighlightedObjectId);
                    _mapEntityHighlightUtility.ClearSelectionMarkers();
                    _currentHighlightedObjectId = -1;
                }
            }
            
            // This runs after the hover handling, so the selected entity always ends with a yellow
            // outline and the selection marker, even when it is also hovered.
            if (_cameraTool.SelectedEntity != null)
            {
                _selectedMapEntityId = _cameraTool.SelectedEntity.Id;
                _mapEntityHighlightUtility.SetOutline(_cameraTool.SelectedEntity.Id, Color.yellow);
                _mapEntityHighlightUtility.SetSelectionMarkers(_cameraTool.SelectedEntity.Id);
            }
        }

        private bool TryGetMapEntityAtPoint(Vector2Int point, out ILevelEditorMapEntity mapEntity)
        {
            // GetAt gives the entity occupying the tile, and the check treats null as an empty
            // tile.
            mapEntity = _facade.MapEntities.GetAt(point);
            return mapEntity != null;
        }
    }
}
