/*
 * Maps editor key bindings to actions: undo, redo, refresh, save, load, new level, tool switching,
 * cancel and the pause menu through callbacks registered in Initialize, and value stepping and
 * sampling through polling in Tick. Polled keys report to whichever handlers are assigned to the
 * three Action properties. Polling is skipped on any frame where the active tool is missing or
 * disallows hotkeys. Tick's key queries identify this object, which Initialize registers as a
 * button poller.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Client.InputManagement;
    using SongsOfConquest.Client.Menu;
    using Zenject;
    using Fennelia.UI.Menu;
    using UnityEngine.InputSystem;

    public class LevelEditorHotkeys : ILevelEditorHotkeys, ITickable, IInitializable, IDisposable
    {
        private readonly IToolbox _toolbox;
        private readonly IInputManager _inputManager;
        private readonly ILevelEditorFacade _facade;
        private readonly ICameraTool _cameraTool;
        private readonly IMenuSystem _menuSystem;
        private readonly IWindowManger _windowManger;

        public LevelEditorHotkeys(IToolbox toolbox, IInputManager inputManager, ILevelEditorFacade facade, ICameraTool cameraTool, IMenuSystem menuSystem, IWindowManger windowManger)
        {
            _toolbox = toolbox;
            _inputManager = inputManager;
            _facade = facade;
            _cameraTool = cameraTool;
            _windowManger = windowManger;
            _menuSystem = menuSystem;
        }

        public void Initialize()
        {
            // Registration makes the IsKeyDown and IsKeyUp calls that pass this object valid for
            // Tick.
            _inputManager.RegisterAsButtonPoller(this, InputLevel.RAW);
            // Cancel returns to the camera tool and clears the selection; ExitMenu shows the pause
            // menu.
            _inputManager.AddInputCallback(InputLevel.RAW, InputActions.UI.Cancel, HandleCancelHotKey);
            _inputManager.AddInputCallback(InputLevel.RAW, InputActions.UI.ExitMenu, HandleExitMenuPressed);    
            _inputManager.AddInputCallback(InputLevel.RAW, InputActions.MapEditor.Redo, () =>
            {
                _facade.Commands.Redo();
            });

            _inputManager.AddInputCallback(InputLevel.RAW, InputActions.MapEditor.Undo, () =>
            {
                _facade.Commands.Undo();
            });

            _inputManager.AddInputCallback(InputLevel.RAW, InputActions.MapEditor.Refresh, () =>
            {
                _facade.Render.Refresh();
            });

            // Save quick-saves through the window fetched with Get, while SaveAs and Load go
            // through Open and set the matching mode.
            _inputManager.AddInputCallback(InputLevel.RAW, InputActions.MapEditor.Save, () =>
               {
                   _windowManger.Get<SaveLoadWindow>().QuickSave();
               });

            _inputManager.AddInputCallback(InputLevel.RAW, InputActions.MapEditor.SaveAs, () =>
               {
                   OpenSaveLoadWindow(SaveLoadWindow.Mode.SaveAs);
               });

            _inputManager.AddInputCallback(InputLevel.RAW, InputActions.MapEditor.New, () =>
                   {
                       _windowManger.Open<NewWindow>();
                   });

            _inputManager.AddInputCallback(InputLevel.RAW, InputActions.MapEditor.Load, () =>
                    {
                        OpenSaveLoadWindow(SaveLoadWindow.Mode.Load);
                    });

            // Tool bindings use the AddInputCallback overload without an input level; each one
            // assigns a single Tool value to the toolbox.
            _inputManager.AddInputCallback(InputActions.MapEditor.CameraTool, () =>
            {
                _toolbox.Tool = Tool.Camera;
            });

            _inputManager.AddInputCallback(InputActions.MapEditor.DrawMapEntityTool, () =>
            {
                _toolbox.Tool = Tool.DrawMapEntity;
            });

            _inputManager.AddInputCallback(InputActions.MapEditor.DrawRoadTool, () =>
            {
                _toolbox.Tool = Tool.DrawRoad;
            });

            _inputManager.AddInputCallback(InputActions.MapEditor.DrawBridgeTool, () =>
            {
                _toolbox.Tool = Tool.DrawBridge;
            });

            _inputManager.AddInputCallback(InputActions.MapEditor.DrawCustomTypeTool, () =>
            {
                _toolbox.Tool = Tool.DrawCustomType;
            });

            _inputManager.AddInputCallback(InputActions.MapEditor.DrawHeightTool, () =>
            {
                _toolbox.Tool = Tool.DrawHeight;
            });

            _inputManager.AddInputCallback(InputActions.MapEditor.DrawWaterTool, () =>
            {
                _toolbox.Tool = Tool.DrawWater;
            });

            _inputManager.AddInputCallback(InputActions.MapEditor.DrawDecorationTool, () =>
            {
                _toolbox.Tool = Tool.DrawDecoration;
            });

            _inputManager.AddInputCallback(InputActions.MapEditor.DrawStandaloneDecorationTool, () =>
            {
                _toolbox.Tool = Tool.DrawStandaloneDecoration;
            });

            _inputManager.AddInputCallback(InputActions.MapEditor.DrawThemeTool, () =>
            {
                _toolbox.Tool = Tool.DrawTheme;
            });

            _inputManager.AddInputCallback(InputActions.MapEditor.DrawTileTool, () =>
            {
                _toolbox.Tool = Tool.DrawTile;
            });
            
            _inputManager.AddInputCallback(InputActions.MapEditor.DrawEffectTool, () =>
            {
                _toolbox.Tool = Tool.DrawEffect;
            });
        }
        
        private void HandleExitMenuPressed()
        {
            _menuSystem.ShowPause(true);
        }

        public void Dispose()
        {
            _inputManager.Unregister(this);
        }

        /// <summary>
        /// Listeners assign these; null-conditional invokes mean a key with no handler assigned is
        /// simply ignored.
        /// </summary>
        public Action OnNextValue { get; set; }
        public Action OnPreviousValue { get; set; }
        public Action<bool> OnPicker { get; set; }

        public void Tick()
        {
            // When the current tool has no instance or disallows hotkeys, neither stepping nor
            // picker events fire this frame.
            var tool = _toolbox.GetTool(_toolbox.Tool);
            if (tool == null || !tool.AllowHotkeys)
                return;

            UpdateValues();
            UpdatePicker();
        }

        private void UpdatePicker()
        {
            // The picker gets true on press and false on release, so a listener can treat holding
            // Sample as a mode; a release that happens while Tick returns early is not reported.
            if (_inputManager.IsKeyDown(this, InputActions.MapEditor.Sample))
            {
                OnPicker?.Invoke(true);
            }

            if (_inputManager.IsKeyUp(this, InputActions.MapEditor.Sample))
            {
                OnPicker?.Invoke(false);
            }
        }

        private void UpdateValues()
        {
            // X and Z each fire once on release, so one press steps the value once.
            if (_inputManager.IsKeyUp(this, Key.X))
            {
                OnNextValue?.Invoke();
            }

            if (_inputManager.IsKeyUp(this, Key.Z))
            {
                OnPreviousValue?.Invoke();
            }
        }

        /// <summary>
        /// Cancel always leaves the camera tool active with no map entity selected.
        /// </summary>
        private void HandleCancelHotKey()
        {
            _toolbox.Tool = Tool.Camera;
            _cameraTool.DeselectMapEntity();
        }

        private void OpenSaveLoadWindow(SaveLoadWindow.Mode mode)
        {
            // Open returns the window instance, so the mode is set on the window just opened.
            _windowManger.Open<SaveLoadWindow>().SetMode(mode);
        }
    }
}
