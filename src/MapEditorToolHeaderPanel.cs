/*
 * Header panel of file and edit actions for the level editor: settings, new, load, quick save,
 * save as, undo and redo. After injection, Zenject calls Initialize, which gives each button a
 * localised tooltip with its mapped hotkey appended. Each button also gets a click action that
 * opens a window through the window manager or runs undo or redo on the editor's commands. As an
 * IWindow, the panel is passive, is shown from the start, and opens or closes by toggling its
 * GameObject.
 */
using Fennelia.UI.Menu;
using SongsOfConquest.Client.InputManagement;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Localization;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class MapEditorToolHeaderPanel : MonoBehaviour, IWindow
    {
        [SerializeField] UIButton _btnSettings = null;
        [SerializeField] UIButton _btnNew = null;
        [SerializeField] UIButton _btnLoad = null;
        [SerializeField] UIButton _btnQuickSave = null;
        [SerializeField] UIButton _btnSaveAs = null;
        [SerializeField] UIButton _btnUndo = null;
        [SerializeField] UIButton _btnRedo = null;

        [Inject] private IWindowManger _windowManger = null;
        [Inject] private ILevelEditorFacade _editorFacade = null;
        [Inject] private ILocalizationHandler _localization = null;
        [Inject] private IInputManager _inputManager = null;

        [Inject]
        private void Initialize()
        {
            // Settings passes no hotkey, so its tooltip is the localised text alone.
            SetupButton(_btnSettings, "LevelEditor/Window/Settings", null, ()=>_windowManger.Open<MapSettingsToolUI>());
            SetupButton(_btnNew, "LevelEditor/File/New", _inputManager.GetMappedButtonName(InputActions.MapEditor.New, true), () => _windowManger.Open<NewWindow>());
            SetupButton(_btnLoad, "LevelEditor/File/Load", _inputManager.GetMappedButtonName(InputActions.MapEditor.Load, true), () => OpenSaveLoad(SaveLoadWindow.Mode.Load));
            // Quick save fetches the SaveLoadWindow without opening it, while load and save-as
            // open it in the matching mode.
            SetupButton(_btnQuickSave, "LevelEditor/File/Save", _inputManager.GetMappedButtonName(InputActions.MapEditor.Save, true), () => _windowManger.Get<SaveLoadWindow>().QuickSave());
            SetupButton(_btnSaveAs, "LevelEditor/File/SaveAs", _inputManager.GetMappedButtonName(InputActions.MapEditor.SaveAs, true), () => OpenSaveLoad(SaveLoadWindow.Mode.SaveAs));
            SetupButton(_btnUndo, "LevelEditor/Edit/Undo", _inputManager.GetMappedButtonName(InputActions.MapEditor.Undo, true), () => _editorFacade.Commands.Undo());
            SetupButton(_btnRedo, "LevelEditor/Edit/Redo", _inputManager.GetMappedButtonName(InputActions.MapEditor.Redo, true), () => _editorFacade.Commands.Redo());
        }

        private void OnDestroy()
        {
            _btnSettings.Dispose();
            _btnNew.Dispose();
            _btnLoad.Dispose();
            _btnQuickSave.Dispose();
            _btnSaveAs.Dispose();
            _btnUndo.Dispose();
            _btnRedo.Dispose();
        }

        private void SetupButton(IUIButton button, string tooltipKey, string hotkey, System.Action callback)
        {
            // Example: hotkey "Ctrl+S" gives the localised text followed by " Ctrl+S"; a null or
            // empty hotkey adds nothing.
            var hotkeyText = "";
            if (!string.IsNullOrEmpty(hotkey))
            {
                hotkeyText = " " + hotkey;
            }

            // An empty tooltip key leaves the tooltip unset, but the click callback is still
            // attached.
            if (!string.IsNullOrEmpty(tooltipKey))
            {
                button.SetTooltip(_localization.GetText(tooltipKey) + hotkeyText);
            }

            button.OnClicked += callback;
        }

        #region IWindowUI
        public System.Action OnClosed { get; set; }
        public bool ShowFromStart => true;
        public WindowType Type => WindowType.Passive;
        public bool IsOpen => this.gameObject.activeSelf;
        public void Open() => this.gameObject.SetActive(true);
        public void Close()
        {
            // The panel is deactivated before OnClosed is raised, so listeners already see IsOpen
            // as false.
            this.gameObject.SetActive(false);
            OnClosed?.Invoke();
        }
        #endregion IWindowUI

        private void OpenSaveLoad(SaveLoadWindow.Mode mode)
        {
            // SetMode is applied to the window instance that Open returns.
            _windowManger.Open<SaveLoadWindow>().SetMode(mode); 
        }
    }
}
