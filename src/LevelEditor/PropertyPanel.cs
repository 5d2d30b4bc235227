/*
 * Shows the editable component data of one selected map entity as a row of tabs, with buttons to
 * copy the entity to the nearest spot, cycle its visual variant, rename it, and copy or paste its
 * data through a clipboard utility. DrawProperties builds one content window for each visible
 * component that has drawable fields, and Show turns those windows into tab buttons, drawing the
 * one at the remembered tab index. A paste sets _needsRefresh, and the next Tick redraws the same
 * entity on the same tab, or clears the window if no entity is selected. Initialize subscribes to
 * the button and clipboard events, and Dispose removes them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fennelia.Utilities;
using SongsOfConquest;
using SongsOfConquest.Client.Menu;
using SongsOfConquest.Client.Menu.Popup;
using SongsOfConquest.Client.Menu.Tooltip;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor;
using UnityEngine;
using Zenject;

namespace LevelEditor
{
    public class PropertyPanel : IPropertyPanel, IInitializable, IDisposable, ITickable
    {
        [Serializable]
        public class Settings 
        {
            [Header("General Settings")]
            public UITransform Parent;
            public UITransform TabParent;
            public UITransform ContentParent;
            public PropertyPanelTabButton TabButtonPrefab;
            public UIButton CopyButton;
            public UIButton CycleVariantButton;
            public ToggleOverrideSection TogglePrefab;
            public UITextMeshInputField EditorNameField;
            
            [Header("Copy to/from clipboard settings")]
            public UIButton CopyToClipboardButton;
            public UIButton PasteFromClipboardButton;
        }

        private Settings _settings;
        private List<PropertyPanelTabButton> _tabs = new ();
        private IPropertyPanelDrawer _drawer;
        private ILevelEditorFieldFactory _fieldFactory;
        private IObjectSerializer _objectSerializer;
        private ILevelEditorFacade _facade;
        private readonly IClipboardUtility _clipboardUtility;
        private readonly IJsonSerializer _jsonSerializer;
        private readonly IMenuSystem _menuSystem;
        private readonly IClientSettings _clientSettings;
        private readonly DiContainer _container;
        private ILocalizationHandler _localizationHandler;
        private IAsyncTaskProcessor _taskProcessor;
        /// <summary>
        /// Written only by SetGap, from the world Y positions of the first two tab buttons.
        /// </summary>
        private float firstY;
        private float gap;
        /// <summary>
        /// Null while nothing is shown. ClearWindow resets it and DrawProperties sets it.
        /// </summary>
        private ILevelEditorMapEntity _currentEntity;
        /// <summary>
        /// Set after a paste and consumed by Tick, so the redraw happens in the next Tick and not
        /// inside the popup callback.
        /// </summary>
        private bool _needsRefresh;
        /// <summary>
        /// Index of the tab drawn when the tabs are rebuilt. It is kept across a refresh so the
        /// same tab reopens.
        /// </summary>
        private int _activeTabIndex;
        /// <summary>
        /// The content whose fields are drawn right now. Clear calls its Clear before it is
        /// replaced.
        /// </summary>
        private IPropertyWindowContent _currentContent;
        
        public PropertyPanel(Settings settings, ILocalizationHandler localizationHandler, IAsyncTaskProcessor taskProcessor, IPropertyPanelDrawer drawer, ILevelEditorFieldFactory fieldFactory, IObjectSerializer objectSerializer, ILevelEditorFacade facade,
            IClipboardUtility clipboardUtility, IJsonSerializer jsonSerializer, IMenuSystem menuSystem, IClientSettings clientSettings)
        {
            this._settings = settings;
            this._drawer = drawer;
            this._fieldFactory = fieldFactory;
            this._objectSerializer = objectSerializer;
            this._facade = facade;
            this._clipboardUtility = clipboardUtility;
            this._jsonSerializer = jsonSerializer;
            this._menuSystem = menuSystem;
            this._clientSettings = clientSettings;
            this._localizationHandler = localizationHandler;
            this._taskProcessor = taskProcessor;
            // Runs after every field is assigned, because ClearWindow reads _clipboardUtility to
            // set the clipboard buttons.
            ClearWindow();
        }

        public void Initialize()
        {
            // Every subscription here has a matching removal in Dispose. A handler added here
            // needs its removal added there too.
            _settings.CopyButton.OnClicked += HandleCopyButtonClicked;
            _settings.CycleVariantButton.OnClicked += HandleCycleVariantButtonClicked;
            _settings.CopyButton.Tooltip = new TooltipDescription(_localizationHandler.GetText("LevelEditor/Window/MapEntityProperties/CopyButton"));
            _settings.CycleVariantButton.Tooltip = new TooltipDescription(_localizationHandler.GetText("LevelEditor/Window/MapEntityProperties/ChangeVariantButton"));

            _settings.EditorNameField.OnInputFieldChanged += HandleEditorNameChanged;
            
            _settings.CopyToClipboardButton.OnClicked += HandleCopyToClipboardClicked;
            _settings.PasteFromClipboardButton.OnClicked += HandlePasteFromClipboardClicked;
            _settings.CopyToClipboardButton.Tooltip = new TooltipDescription(_localizationHandler.GetText("LevelEditor/Window/MapEntityProperties/CopyToClipboardButton"));
            _settings.PasteFromClipboardButton.Tooltip = new TooltipDescription(_localizationHandler.GetText("LevelEditor/Window/MapEntityProperties/PasteFromClipboardButton"));
            // A clipboard change can make the paste button valid or invalid for the entity shown.
            _clipboardUtility.OnClipboardChanged += HandleClipboardChanged;
        }

        private void HandleCopyToClipboardClicked()
        {
            // Sends the whole Format of the current entity to the clipboard utility.
            _clipboardUtility.CopyEntity(_currentEntity.Format);
        }

        private void HandlePasteFromClipboardClicked()
        {
            _menuSystem.AskQuestion(GetText("LevelEditor/Window/MapEntityProperties/PasteFromClipboard/Popup/Header"),
                GetText("LevelEditor/Window/MapEntityProperties/PasteFromClipboard/Popup/Description"),
                GetText("Common/Yes"), GetText("Common/No")).Wait(response => {
                // Only a confirmed answer overwrites the entity. The clipboard JSON is written
                // into the existing Format object in place.
                if (response.Success) {
                    // Position and name are saved before the overwrite and restored after it, so a
                    // paste changes only the other data and the entity keeps its tile and editor
                    // name.
                    byte prevX = _currentEntity.Format.X;
                    byte prevY = _currentEntity.Format.Y;
                    string prevName = _currentEntity.Format.Name;
                    _jsonSerializer.FromJsonOverwrite(_clipboardUtility.ClipboardEntityString, _currentEntity.Format);
                    _currentEntity.Format.X = prevX;
                    _currentEntity.Format.Y = prevY;
                    _currentEntity.Format.Name = prevName;
                    // Tick will call DrawProperties with the current tab index, so the pasted
                    // values show on the same tab.
                    _needsRefresh = true;
                }
            });
        }

        public void Dispose()
        {
            _settings.CopyButton.OnClicked -= HandleCopyButtonClicked;
            _settings.CycleVariantButton.OnClicked -= HandleCycleVariantButtonClicked;
            _settings.EditorNameField.OnInputFieldChanged -= HandleEditorNameChanged;
            _settings.CopyToClipboardButton.OnClicked -= HandleCopyToClipboardClicked;
            _settings.PasteFromClipboardButton.OnClicked -= HandlePasteFromClipboardClicked;
            _clipboardUtility.OnClipboardChanged -= HandleClipboardChanged;
        }

        public void Tick()
        {
            // The flag is cleared before redrawing, so each request causes only one redraw.
            if (_needsRefresh) { 
                _needsRefresh = false;
                if (_currentEntity == null) {
                    ClearWindow();
                    return;
                }
                DrawProperties(_currentEntity, _activeTabIndex);
            }
        }

        private void HandleCopyButtonClicked()
        {
            if (_currentEntity != null) {
                _facade.MapEntities.CopyToNearest(_currentEntity);
            }
        }

        /// <summary>
        /// Rebuilds the tab buttons. The tab at _activeTabIndex is drawn while the tabs are added.
        /// If that index is not below content.Length, no tab is drawn or selected.
        /// </summary>
        public void Show(IPropertyWindowContent[] content)
        {
            _settings.TabParent.DestroyAllChildren();
            Clear();
            _tabs.Clear();
            for (int i = 0; i < content.Length; i++) {
                IPropertyWindowContent current = content[i];
                AddTab(current, i, _activeTabIndex);
            }
        }

        /// <summary>
        /// Resets the tab index to 0 and drops the entity. DrawProperties calls this first and then
        /// stores its own index.
        /// </summary>
        public void ClearWindow()
        {
            Clear();
            _tabs.Clear();
            _settings.TabParent.DestroyAllChildren();
            this._activeTabIndex = 0;
            this._currentEntity = null;
            _settings.CopyButton.Active = false;
            _settings.CycleVariantButton.Active = false;
            EvaluateClipboardButtons();
        }

        /// <summary>
        /// Removes only the drawn content. The tab buttons are left in place.
        /// </summary>
        private void Clear()
        {
            _currentContent?.Clear();
            _currentContent = null;
            _settings.ContentParent.DestroyAllChildren();
            _drawer.Clear();
        }

        private void AddTab(IPropertyWindowContent content, int currentIndex, int activeTabIndex)
        {
            PropertyPanelTabButton tabButton = UnityEngine.Object.Instantiate(_settings.TabButtonPrefab.gameObject).GetComponent<PropertyPanelTabButton>();
            tabButton.transform.SetParent(_settings.TabParent.transform);
            tabButton.transform.localScale = Vector3.one;
            // A click draws the tab's content and then records its index as active, so later
            // refreshes return to this tab.
            tabButton.OnClicked += () => DrawContent(content);
            tabButton.OnClicked += () => SetSelectedTab(tabButton, currentIndex);
            tabButton.Text = GetText(content.NameKey);
            _tabs.Add(tabButton);
            // Matches once the tab being added is the active one. For example, with three windows
            // and index 1, the second call sees _tabs.Count 2 == 1 + 1 and draws content[1].
            if (_tabs.Count == activeTabIndex + 1) {
                DrawContent(content);
                // _tabs[activeTabIndex] is the button just added, because the count check above
                // guarantees it.
                SetSelectedTab(_tabs[activeTabIndex], currentIndex);
            }
        }

        private void SetSelectedTab(PropertyPanelTabButton button, int activeTabIndex)
        {
            void SetGap()
            {
                // The gap is measured only once. While fewer than two tabs exist, it stays 0 and
                // is measured again on the next call. For example, tabs at y 500 and 460 give a
                // gap of 40.
                if (gap != 0) {
                    return;
                }
                for (int i = 0; i < _tabs.Count; i++) {
                    if (i == 0) {
                        firstY = _tabs[i].transform.position.y;
                    }
                    else if (i == 1) {
                        gap = firstY - _tabs[i].transform.position.y;
                    }
                }                
            }
            SetGap();            
            _activeTabIndex = activeTabIndex;            
            // All tabs are reset first, and then only the chosen one is made non-interactable and
            // marked as selected.
            for (int i = 0; i < _tabs.Count; i++) {
                _tabs[i].Interactable = true;
                _tabs[i].SetAsNotSelected();
            }

            button.Interactable = false;
            button.SetAsSelected();
        }

        public void DrawProperties(ILevelEditorMapEntity entity, int activeTabIndex = 0)
        {
            // Clears the old tabs and content, and resets the index and entity that are set right
            // after.
            ClearWindow();
            
            this._activeTabIndex = activeTabIndex;
            this._currentEntity = entity;
            // Called after _currentEntity is set, so the paste button is checked against the new
            // entity.
            EvaluateClipboardButtons();
            _settings.CopyButton.Active = true;
            _settings.EditorNameField.Text = _localizationHandler.GetText("LevelEditor/PropertyPanel/EditorName");
            _settings.EditorNameField.Tooltip = new TooltipDescription(_localizationHandler.GetText("LevelEditor/PropertyPanel/EditorName/Tooltip"));
            // Sets the text without a change notification, so loading the name does not fire
            // HandleEditorNameChanged. A null name is shown as empty.
            _settings.EditorNameField.SetTextWithoutNotify(string.IsNullOrEmpty(_currentEntity.Format.Name) ? string.Empty : _currentEntity.Format.Name);
            
            // Variants
            bool hasVariants = entity.Blueprint.GetComponentBlueprint<ViewComponent>().HasVariants();
            _settings.CycleVariantButton.Active = hasVariants;

            // Components
            IMapEntityComponentBlueprint[] components = entity.Blueprint.AllComponents
                .Where(x => x != null)
                .OrderByDescending(x => x.MapEditorDisplayPriority)
                .ThenBy(x => x.Name)
                .ToArray();
            // Components are ordered by descending MapEditorDisplayPriority, with ties ordered by
            // name, and this order becomes the tab order.
            List<IPropertyWindowContent> windows = new List<IPropertyWindowContent>();
            for (int i = 0; i < components.Length; i++) {
                IMapEntityComponentBlueprint blueprint = components[i];
                // Null entries are already filtered out above. This also skips components that are
                // hidden from the editor.
                if (blueprint == null || !blueprint.IsVisibleInLevelEditor) {
                    continue;
                }

                // A fresh data object is filled from the entity's Format through the object
                // serializer, so the drawer edits the entity's current values.
                IMapEntityComponentOverridableData overridableData = blueprint.CreateOverridableData();
                entity.Format.PopulateOverridableData(_objectSerializer, overridableData);
                string fullyQualifiedName = overridableData.GetType().AssemblyQualifiedName;
                List<LevelEditorFieldDrawer> properties = LevelEditorFieldDrawer.GetFor(_clientSettings, overridableData);
                // Counts the fields the factory can draw. A component with none gets no tab.
                int success = properties.Select(fieldDrawer => _fieldFactory.CanDraw(fieldDrawer)).Count(success => success);
                if (success > 0) {
                    // The tab's name key is "LevelEditor/" followed by the data type's short name.
                    SelectedMapEntityComponentDrawer window = new SelectedMapEntityComponentDrawer("LevelEditor/" + overridableData.GetType().Name, properties, fullyQualifiedName, entity, overridableData, _settings.TogglePrefab, _localizationHandler);
                    windows.Add(window);
                }
            }
            
            // With no drawable component, the panel stays cleared and has no tabs.
            if (windows.Count > 0) {
                Show(windows.ToArray());
            }
        }

        private void EvaluateClipboardButtons()
        {
            // Copy is available for any shown entity. Paste is available only when the copied
            // entity's Id equals the current blueprint's Id.
            _settings.CopyToClipboardButton.Active = _currentEntity != null;
            _settings.PasteFromClipboardButton.Active = _currentEntity != null && 
                                                        _clipboardUtility.CopiedMapEntity != null && 
                                                        _clipboardUtility.CopiedMapEntity.Id == _currentEntity.Blueprint.Id;
        }

        private void DrawContent(IPropertyWindowContent content)
        {
            Clear();
            _currentContent = content;

            // Disable activation during redrawing to avoid stack overflow.
            _settings.ContentParent.Active = false;
            _currentContent.Draw(_drawer);
            // The parent is reactivated one frame later and its layout is rebuilt, so the newly
            // drawn fields are laid out.
            _taskProcessor.WaitForNextFrame().Wait(() => {
                _settings.ContentParent.Active = true;
                _settings.ContentParent.RebuildLayout();
            });
        }

        private string GetText(string textKey)
        {
            return _localizationHandler.GetText(textKey);
        }

        private void HandleCycleVariantButtonClicked()
        {
            // Moves the entity at its position on to its further visual variation through the
            // render facade.
            _facade.Render.FurtherVariations(_currentEntity.Position, true);
        }

        private void HandleEditorNameChanged(IUITextMeshInputField inputField)
        {
            if (_currentEntity != null) {
                // The name is trimmed, so a name made only of whitespace is stored as an empty
                // string.
                _currentEntity.Format.Name = inputField.InputFieldValue.Trim();
            }
        }

        private void HandleClipboardChanged()
        {
            // Rechecks whether paste still matches the current entity.
            EvaluateClipboardButtons();
        }
    }
}
