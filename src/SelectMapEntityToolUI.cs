/*
 * Ties the map-entity selection tool to the UI. When the toolbox starts it, this sets the select
 * cursor, shows the entity name panel and opens the property window. When it stops, this clears
 * the cursor, brings the content picker forward and hides the panel. Each selection change redraws
 * the property window for the entity. An empty selection clears that window and sends the toolbox
 * back to the previous tool.
 */
#region

using System;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Client.View.Menu.Cursor;
using SongsOfConquest.Common.Localization;
using Zenject;

#endregion

namespace SongsOfConquest.LevelEditor
{
    public class SelectMapEntityToolUI : IInitializable, IDisposable
    {
        private ISelectMapEntityTool _tool;
        private Settings _settings;
        private ILocalizationHandler _localization;
        private ICursorManager _cursorManager;
        private IToolbox _toolbox;
        private ILevelEditorWindowManager _windowManager;

        #region Init & Dispose
        public SelectMapEntityToolUI(Settings settings, ISelectMapEntityTool tool, ILocalizationHandler localization, ICursorManager cursorManager, IToolbox toolbox, ILevelEditorWindowManager windowManager)
        {
            _settings = settings;
            _tool = tool;
            _localization = localization;
            _cursorManager = cursorManager;
            _toolbox = toolbox;
            _windowManager = windowManager;
        }

        public void Initialize()
        {
            _toolbox.OnToolStarted += HandleToolStarted;
            _toolbox.OnToolStopped += HandleToolStopped;
            _tool.OnSelectedEntityChanged += HandleSelectedFormatChanged;
        }

        public void Dispose()
        {
            _toolbox.OnToolStarted -= HandleToolStarted;
            _toolbox.OnToolStopped -= HandleToolStopped;
            _tool.OnSelectedEntityChanged -= HandleSelectedFormatChanged;
        }
        #endregion

        #region Private Methods
        private void HandleToolStarted(Tool tool)
        {
            if (tool == Tool.SelectMapEntity)
            {
                _cursorManager.SetCursor(CursorType.SelectMapEntity);
                Show();
                // Opening a window that is already open only brings its tab to the front.
                _windowManager.OpenWindow(LevelEditorWindowType.MapEntityProperty);
            }
        }

        private void HandleToolStopped(Tool tool)
        {
            if (tool == Tool.SelectMapEntity)
            {
                _cursorManager.ClearCursor();
                // Brings the content picker back to the front as the selection tool ends.
                _windowManager.OpenWindow(LevelEditorWindowType.ContentPicker);
                Hide();
            }
        }

        private void Show()
        {
            _settings.Transform.Active = true;

            // Refreshes from the current selection right away; with nothing selected this also
            // switches back to the previous tool.
            HandleSelectedFormatChanged();
        }

        private void Hide()
        {
            _settings.Transform.Active = false;
        }

        private void HandleSelectedFormatChanged()
        {
            var entity = _tool.SelectedEntity;

            if (entity == null)
            {
                // Empty selection: the label shows the "none selected" text, the property window
                // is cleared, and the picker comes forward.
                _settings.MapEntityNameTextMesh.Text = _localization.GetText("LevelEditor/Tool/SelectMapEntity/NoneSelected");
                ClearPropertyWindow();
                _windowManager.OpenWindow(LevelEditorWindowType.ContentPicker);
                _toolbox.ChangeToPreviousTool();
                return;
            }

            // Label format is the entity id in parentheses followed by the localized blueprint
            // name, e.g. id 12 gives "(12) " plus that name.
            _settings.MapEntityNameTextMesh.Text = $"({entity.Id}) {_localization.GetText(_tool.SelectedEntity.Blueprint.NameKey)}";

            // Properties are drawn only into a window that is already open. The OpenWindow call
            // below brings it forward, or, if it is closed, creates it without this call drawing
            // into it.
            if (_windowManager.IsWindowOpen(LevelEditorWindowType.MapEntityProperty))
            {
                _windowManager.GetFromOpenWindow<IPropertyWindow>(LevelEditorWindowType.MapEntityProperty).DrawProperties(entity, 0);
            }
            
            _windowManager.OpenWindow(LevelEditorWindowType.MapEntityProperty);
        }

        /// <summary>
        /// Does nothing when the property window is closed.
        /// </summary>
        private void ClearPropertyWindow()
        {
            if (_windowManager.IsWindowOpen(LevelEditorWindowType.MapEntityProperty))
            {
                _windowManager.GetFromOpenWindow<IPropertyWindow>(LevelEditorWindowType.MapEntityProperty).ClearWindow();
            }
        }
        #endregion

        #region Helper Classes
        [Serializable]
        public class Settings
        {
            public UITransform Transform;
            public UITextMesh MapEntityNameTextMesh;
        }
        #endregion
    }
}
