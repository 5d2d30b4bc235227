/*
 * Picks the mouse cursor in the level editor from the hovered tile and a mode that the controller
 * sets. A state machine holds the mode, and each mode's enter handler chooses the cursor, so a
 * cursor change always goes through ChangeState. SetCurrentTile stores the tile and over-UI flag
 * and then changes to the state already current, so the cursor is chosen again with the new data.
 * SetState does the same for a new mode. While the pointer is over UI, the dark cursor is never
 * chosen.
 */
using Fennelia.Utilities;
using SongsOfConquest.Client.View.Menu.Cursor;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class LevelEditorCursorManager : ILevelEditorCursorManager, IInitializable
    {
        public enum State
        {
            None,
            SelectMapEntities,
            DrawMapEntity,
        }
            
        ICursorManager _cursorManager;
        ILevelEditorFacade _facade;
        ICameraTool _cameraTool;

        Vector2Int _currentHoverTile = Vector2Int.zero;
        bool _isCurrentlyOverUI;

        StateMachine<State> _stateMachine = new StateMachine<State>("LevelEditorCursorManager: Outlines", true);
        
        public LevelEditorCursorManager(ICursorManager cursorManager, ILevelEditorFacade facade, ICameraTool cameraTool)
        {
            _facade = facade;
            _cameraTool = cameraTool;
            _cursorManager = cursorManager;
            
            _stateMachine.RegisterState(State.None, HandleNoneEnter);
            _stateMachine.RegisterState(State.SelectMapEntities, SelectMapEntitiesEnter);
            _stateMachine.RegisterState(State.DrawMapEntity, DrawMapEntitiesEnter);
        }

        /// <summary>
        /// Starts in None, which clears the cursor until the controller picks a mode.
        /// </summary>
        public void Initialize()
        {
            _stateMachine.ChangeState(State.None);
        }

        public void SetCurrentTile(Vector2Int currentTile, bool isCurrentlyOverUI)
        {
            _currentHoverTile = currentTile;
            _isCurrentlyOverUI = isCurrentlyOverUI;
            // Changing to the state that is already current is what runs the cursor choice again
            // with the stored tile and flag.
            _stateMachine.ChangeState(_stateMachine.CurrentStateType);
        }

        public void SetState(State state)
        {
            _stateMachine.ChangeState(state);
        }

        void HandleNoneEnter()
        {
            _cursorManager.ClearCursor();
        }

        void SelectMapEntitiesEnter()
        {
            // Shows the dark cursor only over an entity that is not already selected. The selected
            // entity and empty tiles keep the default cursor.
            if (!_isCurrentlyOverUI && TryGetMapEntityAtPoint(_currentHoverTile, out var mapEntity) && mapEntity != _cameraTool.SelectedEntity)
            {
                _cursorManager.SetCursor(CursorType.DarkMode);
            }
            else
            {
                _cursorManager.SetCursor(CursorType.Default);
            }
        }
        
        void DrawMapEntitiesEnter()
        {
            // In draw mode any entity under the pointer, the selected one included, gives the dark
            // cursor.
            if (!_isCurrentlyOverUI && TryGetMapEntityAtPoint(_currentHoverTile, out var mapEntity))
            {
                _cursorManager.SetCursor(CursorType.DarkMode);
            }
            else
            {
                _cursorManager.SetCursor(CursorType.Default);
            }
        }

        bool TryGetMapEntityAtPoint(Vector2Int point, out ILevelEditorMapEntity mapEntity)
        {
            mapEntity = _facade.MapEntities.GetAt(point);
            return mapEntity != null;
        }
    }
}
