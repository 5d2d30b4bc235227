/*
 * Turns pointer drags into per-cell value edits on the map and bundles each stroke into one
 * undoable command. HandleEnter subscribes to primary and secondary input. A drag maps the pointer
 * to a map cell, expands it through mirror mode, and records each cell's old and new value while a
 * subclass draws, erases or reads it. When the input ends, or when the tool is exited, the
 * recorded stroke is handed to the subclass's CreateCommand and sent to the facade's command list.
 * The settings properties notify OnToolChanged so an attached UI can refresh.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Client.InputManagement;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public abstract class DrawValueTool : AbstractTool, IDrawValueTool, IDisposable
    {
        private ILevelEditorFacade _facade;
        private IInputManager _inputManager;
        private readonly IMirrorMode _mirrorMode;
        
        private int _value;
        private DrawMode _mode;

        /// <summary>
        /// Decided once per press in HandleStart, so a press that begins over a UI element blocks
        /// drawing for its whole drag.
        /// </summary>
        private bool _allowedToDraw = true;

        /// <summary>
        /// Pending changes of the current stroke, keyed by cell. Only the first touch of a cell is
        /// recorded, so Before holds the value from before the stroke. For example, a cell at 3
        /// drawn to 5 is stored as (3, 5) even if it is dragged over again.
        /// </summary>
        private Dictionary<Vector2Int, ValuePair> _values = new Dictionary<Vector2Int, ValuePair>();

        private int _size = 1;
        private bool _furtherVariations = true;

        public abstract bool CanFurtherVariations { get; }

        public DrawValueTool(ILevelEditorFacade facade, IInputManager input, IMirrorMode mirrorMode)
        {
            _facade = facade;
            _inputManager = input;
            _mirrorMode = mirrorMode;
        }

        protected override void HandleEnter()
        {
            _inputManager.Screen.Primary.OnStart += HandleStart;
            _inputManager.Screen.Primary.OnDrag += HandlePrimaryDraw;
            _inputManager.Screen.Primary.OnEnd += HandleEnd;

            _inputManager.Screen.Secondary.OnStart += HandleStart;
            _inputManager.Screen.Secondary.OnDrag += HandleSecondaryDraw;
            _inputManager.Screen.Secondary.OnEnd += HandleEnd;
            _inputManager.Screen.Secondary.OnEnd += HandleSecondaryDrawEnd;
        }

        private void HandleStart()
        {
            _allowedToDraw = !EventSystem.current.IsPointerOverGameObject();
        }

        /// <summary>
        /// Unsubscribes first, then flushes any unfinished stroke so its changes still become an
        /// undoable command when the tool is left.
        /// </summary>
        protected override void HandleExit()
        {
            Dispose();
            Execute();
        }

        private void HandlePrimaryDraw()
        {
            if (!_allowedToDraw || _inputManager.Screen.Primary.IsOverUI) return;

            switch (Mode)
            {
                case DrawMode.Draw:
                    TryDraw(Value);
                    break;
                case DrawMode.Erase:
                    TryErase();
                    break;
                // TryPick returns true for any in-bounds cell, so the mode falls back to Draw
                // after one pick even when the cell's value was not adopted.
                case DrawMode.Pick:
                    if (TryPick())
                    {
                        Mode = DrawMode.Draw;
                    }
                   break;
            }
        }

        private void HandleSecondaryDraw()
        {
            if (!_allowedToDraw || _inputManager.Screen.Primary.IsOverUI) return;

            // A secondary drag always erases, and HandleSecondaryDrawEnd restores Draw when the
            // secondary input ends.
            Mode = DrawMode.Erase;
            HandlePrimaryDraw();
        }

        private void HandleSecondaryDrawEnd()
        {
            Mode = DrawMode.Draw;
        }

        private void TryDraw(int value)
        {
            if (TryGetCurrentPoints(out var points))
            {
                for (var i = 0; i < points.Length; i++)
                {
                    var point = points[i];
                    // TryGetCurrentPoint already rejects an origin that is in the stroke, but
                    // mirrored positions are not checked there, so each one is checked here.
                    if (!_values.ContainsKey(point))
                    {
                        _values.Add(point, new ValuePair(GetValue(point), value));
                        Draw(point, value);
                    }
                }
            }
        }

        private void TryErase()
        {
            if (TryGetCurrentPoints(out var points))
            {
                for (int i = 0; i < points.Length; i++)
                {
                    var point = points[i];

                    if (!_values.ContainsKey(point))
                    {
                        // Erased cells are recorded with After set to -1, so replaying the command
                        // passes -1 to ApplyValue.
                        _values.Add(point, new ValuePair(GetValue(point), -1));
                        Erase(point);
                    }
                }
            }
        }

        private bool TryPick()
        {
            if (TryGetCurrentPoint(out var point))
            {
                // Only positive values are adopted. On a cell holding 0, the current Value stays
                // as it was.
                if (GetValue(point) > 0)
                {
                    Value = GetValue(point);
                }

                return true;
            }

            return false;
        }

        private int GetHeight(Vector2Int point)
        {
            var i = _facade.Serialization.GetMap().PointToIndex(point);
            return _facade.Serialization.GetMap().Contents.ElevationsArray[i];
        }

        protected abstract int GetValue(Vector2Int point);

        protected abstract void Draw(Vector2Int point, int value);

        protected abstract void Erase(Vector2Int point);

        protected virtual bool UseObjectRaycaster => false;

        private bool TryGetCurrentPoint(out Vector2Int point)
        {
            var success = _facade.Render.ScreenToWorldPoint(_inputManager.Screen.Primary.Position, out Vector2Int result, UseObjectRaycaster);
            point = new Vector2Int(result.x, result.y);

            var size = _facade.Serialization.GetMap().Metadata.Size;
            // Accepts only cells inside the map that are not yet touched in this stroke. For
            // example, on a 64 by 64 map, (64, 10) and (-1, 0) both return false.
            return success && point.x >= 0 && point.y >= 0 && point.x < size.x && point.y < size.y && !_values.ContainsKey(point);
        }

        private bool TryGetCurrentPoints(out Vector2Int[] points)
        {
            if (TryGetCurrentPoint(out Vector2Int origin))
            {
                // Mirror mode turns the single origin into the set of cells to change, bounded by
                // the map size.
                points = _mirrorMode.GetPositions(origin, _facade.Serialization.GetMap().Metadata.Size);
                return true;
            }

            points = null;
            return false;
        }

        private void HandleEnd()
        {
            Execute();
        }

        private void Execute()
        {
            if (_values.Count > 0)
            {
                // One command is created per stroke. The dictionary is cleared afterwards so the
                // next stroke starts empty and the same changes are not issued twice.
                IEditorCommand command = CreateCommand(_values);
                _facade.Commands.ExecuteCommand(command);
                _values.Clear();
            }
        }

        protected abstract IEditorCommand CreateCommand(Dictionary<Vector2Int, ValuePair> list);

        public void Dispose()
        {
            _inputManager.Screen.Primary.OnStart -= HandleStart;
            _inputManager.Screen.Primary.OnDrag -= HandlePrimaryDraw;
            _inputManager.Screen.Primary.OnEnd -= HandleEnd;

            _inputManager.Screen.Secondary.OnStart -= HandleStart;
            _inputManager.Screen.Secondary.OnDrag -= HandleSecondaryDraw;
            _inputManager.Screen.Secondary.OnEnd -= HandleEnd;
            _inputManager.Screen.Secondary.OnEnd -= HandleSecondaryDrawEnd;
        }

        public Action OnToolChanged { get; set; }

        /// <summary>
        /// Each setter below notifies OnToolChanged, which DrawValueToolUI uses to refresh its
        /// controls.
        /// </summary>
        public int Value
        {
            get => _value;
            set
            {
                _value = value;
                OnToolChanged.SafeInvoke();
            }
        }

        public int Size
        {
            get => _size;
            set
            {
                _size = value;
                OnToolChanged.SafeInvoke();
            }
        }

        public DrawMode Mode
        {
            get => _mode;
            set
            {
                _mode = value;
                OnToolChanged.SafeInvoke();
            }
        }

        public bool FurtherVariations
        {
            get => _furtherVariations;
            set
            {
                _furtherVariations = value;
                OnToolChanged.SafeInvoke();
            }
        }
    }
}
