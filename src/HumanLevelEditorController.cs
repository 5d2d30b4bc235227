/*
 * Routes pointer input and toolbox changes into the level editor's highlight, cursor and preview
 * managers, and lets the user drag the selected map entity to another tile. A private state
 * machine turns the active tool into a mode, and each mode's enter handler sets the state of all
 * three managers. Each tick finds the hovered tile, passes it on when it changes, updates the
 * state machine and draws a red plane on each tile that blocks the current drag. A drag starts on
 * primary press over the selected entity, follows primary drag and ends on primary release, which
 * snaps the entity to the last tile where it fitted. Initialize subscribes the input and toolbox
 * handlers and applies the current tool, and Dispose unsubscribes the same handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Drawing;
using Fennelia.Cartography;
using Fennelia.Utilities;
using SongsOfConquest.Client.InputManagement;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class HumanLevelEditorController : IInitializable, IDisposable, ITickable
    {
        /// <summary>
        /// Editor modes chosen by HandleToolStarted; each one is registered in the constructor with
        /// the handler that runs when it is entered.
        /// </summary>
        enum State
        {
            None,
            SelectMapEntities,
            DrawWithBrushSize,
            DrawMapEntity,
        }

        /// <summary>
        /// Last tile under the pointer. UpdateCurrentTile compares against it so the managers hear
        /// only about changes; it starts at zero.
        /// </summary>
        Vector2Int _currentHoverTile = Vector2Int.zero;
        
        IInputManager _inputManager;
        ILevelEditorHighlightManager _highlightManager;
        ILevelEditorCursorManager _cursorManager;
        IToolbox _toolbox;
        ILevelEditorFacade _facade;
        ICameraTool _cameraTool;
        ILevelEditorPreviewManager _previewManager;
        ILevelEditorMapEntityViewManager _viewManager;
        readonly ICartographyConverter _converter;
        readonly ILevelEditorMapEntityCache _mapEntityCache;

        StateMachine<State> _stateMachine = new StateMachine<State>("HumanLevelEditorController: Main", true);

        bool _isDraggingEntity;
        LevelEditorMapEntityViewHandler _entityToDrag;
        /// <summary>
        /// Tile where the dragged entity last fitted with no blocked cells; HandlePrimaryEnd puts
        /// the entity back here.
        /// </summary>
        Vector2Int _lastValidDragPosition = Vector2Int.zero;
        /// <summary>
        /// World tiles under the dragged entity that the cache reports as blocked at its current
        /// drag tile. It is rebuilt on each move, emptied on release and drawn red by Tick.
        /// </summary>
        List<Vector2Int> _invalidDragPositions = new List<Vector2Int>();

        /// <summary>
        /// False while the primary pointer is over UI, so clicks on UI panels do not select or
        /// deselect entities.
        /// </summary>
        bool CanUseInput => !_inputManager.Screen.Primary.IsOverUI;
        
        public HumanLevelEditorController
        (
            IInputManager inputManager, 
            ILevelEditorHighlightManager highlightManager, 
            ILevelEditorCursorManager cursorManager, 
            IToolbox toolbox,
            ILevelEditorFacade facade,
            ICameraTool cameraTool,
            ILevelEditorPreviewManager previewManager,
            ILevelEditorMapEntityViewManager viewManager,
            ICartographyConverter converter,
            ILevelEditorMapEntityCache mapEntityCache
            )
        {
            _inputManager = inputManager;
            _highlightManager = highlightManager;
            _cursorManager = cursorManager;
            _toolbox = toolbox;
            _facade = facade;
            _cameraTool = cameraTool;
            _previewManager = previewManager;
            _viewManager = viewManager;
            _converter = converter;
            _mapEntityCache = mapEntityCache;

            // Registering does not enter a state; the first state is entered when Initialize calls
            // HandleToolStarted.
            _stateMachine.RegisterState(State.None, HandleNoneEnter);
            _stateMachine.RegisterState(State.SelectMapEntities, HandleSelectMapEntitiesEnter);
            _stateMachine.RegisterState(State.DrawWithBrushSize, HandleDrawWithBrushSizeEnter);
            _stateMachine.RegisterState(State.DrawMapEntity, HandleDrawMapEntity);
        }
        
        public void Initialize()
        {
            _inputManager.Screen.Primary.OnStart += HandlePrimaryStart;
            _inputManager.Screen.Primary.OnDrag += HandlePrimaryDrag;
            _inputManager.Screen.Primary.OnEnd += HandlePrimaryEnd;
            _inputManager.Screen.Primary.OnClick += HandlePrimaryInputClicked;
            _inputManager.Screen.Secondary.OnClick += HandleSecondaryInputClicked;
            
            _toolbox.OnToolStarted += HandleToolStarted;
            // Applies the tool that is already active, since OnToolStarted fires only for later
            // changes.
            HandleToolStarted(_toolbox.Tool);
        }

        /// <summary>
        /// Camera gives SelectMapEntities, DrawMapEntity gives its own mode, and the brush tools
        /// give DrawWithBrushSize. Any other tool gives None. The brush list is the same set for
        /// which ShouldUseObjectRaycaster returns false, so a new brush tool belongs in both
        /// switches.
        /// </summary>
        void HandleToolStarted(Tool newTool)
        {
            switch (newTool)
            {
                case Tool.Camera:
                    _stateMachine.ChangeState(State.SelectMapEntities);
                    break;
                case Tool.DrawMapEntity:
                    _stateMachine.ChangeState(State.DrawMapEntity);
                    break;
                case Tool.DrawTile:
                case Tool.DrawHeight:
                case Tool.DrawDecoration:
                case Tool.DrawEffect:
                case Tool.DrawTheme:
                case Tool.DrawRoad:
                case Tool.DrawBridge:
                case Tool.DrawWater:
                case Tool.DrawStandaloneDecoration:
                case Tool.DrawCustomType:
                    _stateMachine.ChangeState(State.DrawWithBrushSize);
                    break;
                default:
                    _stateMachine.ChangeState(State.None);
                    break;
            }
        }

        public void Tick()
        {
            // The hovered tile is refreshed before the state machine updates, so this tick's
            // update already sees the current tile.
            UpdateCurrentTile();
            _stateMachine.Update();

            var normal = new float3(0f, 1f, 0f);
            var dimension = new float2(1f, 1f);
            foreach (var position in _invalidDragPositions)
            {
                var worldPoint = _converter.PointToWorld(position.ToInt2());
                // Lifts each 1 by 1 upward-facing plane 0.05 above the tile's world point, so it
                // sits just over the surface.
                worldPoint.y += 0.05f;
                Draw.ingame.SolidPlane(worldPoint, normal, dimension, Color.red);
            }
        }

        void UpdateCurrentTile()
        {
            // The raycaster flag depends on the tool, so brush tools and other tools can report
            // different tiles under the same pointer.
            var currentTile = _facade.Render.GetTileAtMousePos(ShouldUseObjectRaycaster());
            if (_currentHoverTile != currentTile)
            {
                _currentHoverTile = currentTile;
                // The over-UI flag reaches the managers only together with a tile change.
                _highlightManager.SetCurrentTile(_currentHoverTile, _inputManager.Screen.Primary.IsOverUI);
                _cursorManager.SetCurrentTile(_currentHoverTile, _inputManager.Screen.Primary.IsOverUI);
                _previewManager.SetCurrentTile(_currentHoverTile, _inputManager.Screen.Primary.IsOverUI);
            }
        }
        
        public void Dispose()
        {
            _inputManager.Screen.Primary.OnStart -= HandlePrimaryStart;
            _inputManager.Screen.Primary.OnDrag -= HandlePrimaryDrag;
            _inputManager.Screen.Primary.OnEnd -= HandlePrimaryEnd;
            _inputManager.Screen.Primary.OnClick -= HandlePrimaryInputClicked;
            _inputManager.Screen.Secondary.OnClick -= HandleSecondaryInputClicked;
            
            _toolbox.OnToolStarted -= HandleToolStarted;
        }

        void HandlePrimaryStart()
        {
            // A press outside any UI object clears the UI selection.
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                EventSystem.current.SetSelectedGameObject(null);
            }

            // A drag can only begin in camera mode, and only when the press lands on the tile of
            // the entity that is already selected. That tile is found with the object raycaster.
            if (_stateMachine.CurrentStateType == State.SelectMapEntities)
            {
                var tile = _facade.Render.GetTileAtMousePos(true);
                if (_cameraTool.SelectedEntity != null && _cameraTool.SelectedEntity.Position == tile)
                {
                    _entityToDrag = _viewManager.GetViewHandler(_cameraTool.SelectedEntity.Id);

                    if (_entityToDrag?.Entity != null)
                    {
                        _isDraggingEntity = true;
                        _lastValidDragPosition = _entityToDrag.Entity.Position;
                        // The entity leaves the cache for the whole drag and HandlePrimaryEnd adds
                        // it back at its final tile.
                        _mapEntityCache.Remove(_entityToDrag.Entity);
                        
                        // The camera tool stays disabled until HandlePrimaryEnd enables it again.
                        _cameraTool.Disable();
                    }
                }
            }
        }

        void HandlePrimaryEnd()
        {
            if (_isDraggingEntity)
            {
                // Snaps to the last valid tile before re-adding to the cache, so the cache
                // receives the entity at its final position.
                _entityToDrag.SetPosition(_lastValidDragPosition, _converter);
                _mapEntityCache.Add(_entityToDrag.Entity);
                _invalidDragPositions.Clear();
                _entityToDrag = null;
                _isDraggingEntity = false;
                
                _cameraTool.Enable();
            }
        }

        void HandlePrimaryDrag()
        {
            if (_isDraggingEntity)
            {
                // Uses the non-object raycaster. Nothing is done until the pointer reaches a tile
                // other than the entity's current one.
                var tile = _facade.Render.GetTileAtMousePos(false);
                if (_entityToDrag.Entity.Position != tile)
                {
                    _invalidDragPositions.Clear();
                    // The entity follows the pointer even onto a blocked tile. Only
                    // _lastValidDragPosition decides where it lands on release.
                    _entityToDrag.SetPosition(tile, _converter);

                    // Turns the entity's local blocking points into world tiles and keeps those
                    // whose cache value is infinite. For example, with local points (0,0) and
                    // (1,0) dragged to (7,3), the tiles checked are (7,3) and (8,3); if only (8,3)
                    // is infinite, it is marked red and the last valid tile stays unchanged.
                    Vector2Int[] points = _entityToDrag.Entity.GetLocalBlockingPoints().Select(x => _entityToDrag.Entity.Position + x).Where(x => float.IsInfinity(_mapEntityCache.GetValue(x))).ToArray();
                    if (!points.Any())
                    {
                        _lastValidDragPosition = tile;
                    }
                    else
                    {
                        _invalidDragPositions.AddRange(points);
                    }
                }
            }
        }

        /// <summary>
        /// Skips the selection logic only when the draw-entity tool drew during this frame.
        /// Otherwise, a click on an entity switches to the camera tool and selects it. A click on
        /// empty ground clears the selection only while the camera tool is active.
        /// </summary>
        void HandlePrimaryInputClicked()
        {
            if (!CanUseInput)
                return;
            
            if (_stateMachine.CurrentStateType != State.DrawMapEntity || (_stateMachine.CurrentStateType == State.DrawMapEntity && !((IDrawMapEntityTool)_toolbox.GetTool(Tool.DrawMapEntity)).DidDrawThisFrame))
            {
                //Check if there is a map entity currently
                if (TryGetMapEntityAtPoint(_currentHoverTile, out var mapEntity))
                {
                    if (_toolbox.Tool != Tool.Camera)
                    {
                        _toolbox.Tool = Tool.Camera;
                    }
                    
                    _cameraTool.SelectMapEntity(mapEntity);
                }
                else
                {
                    if (_toolbox.Tool == Tool.Camera)
                    {
                        _cameraTool.SelectMapEntity(null);
                    }
                }
            }
        }

        /// <summary>
        /// In camera mode a right click clears the selection and returns to the previous tool. If
        /// the previous tool was also the camera, it falls back to DrawMapEntity, so a right click
        /// always leaves camera mode.
        /// </summary>
        void HandleSecondaryInputClicked()
        {
            if (!CanUseInput)
                return;

            if (_toolbox.Tool == Tool.Camera)
            {
                _cameraTool.SelectMapEntity(null);

                var tool = _toolbox.PreviousTool;
                if (tool == Tool.Camera)
                {
                    tool = Tool.DrawMapEntity;
                }

                _toolbox.Tool = tool;
            }
        }
        
        /// <summary>
        /// Each enter handler sets all three managers together, so every mode fully defines the
        /// highlight, cursor and preview.
        /// </summary>
        void HandleNoneEnter()
        {
            _highlightManager.SetState(LevelEditorHighlightManager.State.None);
            _cursorManager.SetState(LevelEditorCursorManager.State.None);
            _previewManager.SetState(LevelEditorPreviewManager.State.None);
        }

        void HandleSelectMapEntitiesEnter()
        {
            _highlightManager.SetState(LevelEditorHighlightManager.State.HighlightMapEntities);
            _cursorManager.SetState(LevelEditorCursorManager.State.SelectMapEntities);
            _previewManager.SetState(LevelEditorPreviewManager.State.None);
        }

        void HandleDrawWithBrushSizeEnter()
        {
            _highlightManager.SetState(LevelEditorHighlightManager.State.DrawWithBrushSize);
            _cursorManager.SetState(LevelEditorCursorManager.State.None);
            _previewManager.SetState(LevelEditorPreviewManager.State.None);
        }
        
        void HandleDrawMapEntity()
        {
            _highlightManager.SetState(LevelEditorHighlightManager.State.None);
            _cursorManager.SetState(LevelEditorCursorManager.State.DrawMapEntity);
            _previewManager.SetState(LevelEditorPreviewManager.State.DrawMapEntity);
        }

        /// <summary>
        /// A null result from GetAt means that no entity is on the tile.
        /// </summary>
        bool TryGetMapEntityAtPoint(Vector2Int point, out ILevelEditorMapEntity mapEntity)
        {
            mapEntity = _facade.MapEntities.GetAt(point);
            return mapEntity != null;
        }

        /// <summary>
        /// Returns false for the brush tools and true for all others. The result is passed to
        /// GetTileAtMousePos.
        /// </summary>
        bool ShouldUseObjectRaycaster()
        {
            switch(_toolbox.Tool)
			{
				case Tool.DrawTile:
				case Tool.DrawHeight:
				case Tool.DrawDecoration:
				case Tool.DrawEffect:
				case Tool.DrawTheme:
				case Tool.DrawRoad:
				case Tool.DrawBridge:
				case Tool.DrawWater:
				case Tool.DrawStandaloneDecoration:
				case Tool.DrawCustomType:
                    return false;
                default:
                    return true;
            }
        }
    }
}
