/*
 * Drives the level editor's save and load dialog. Toolbox events open the dialog in Load or Save
 * mode, or run a quick save without showing it. While the dialog is open, pooled entry rows list
 * the maps returned by the load tool, filtered by content profile. Clicking a row fills in the
 * preview and enables the confirm button. Confirming runs the save or load tool asynchronously and
 * closes the dialog on success. Close hides the panel, returns every row to the pool, cancels the
 * tool that matches the current mode and unregisters input. The current mode chosen in Open or
 * QuickSave decides which tool later callbacks act on.
 */
using Battlehub.RTEditor;
using Fennelia.Utilities;
using SongsOfConquest.Client.InputManagement;
using SongsOfConquest.Client.Map;
using SongsOfConquest.Client.Menu;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class SaveLoadToolUI : IInitializable, IDisposable
    {
        [Serializable]
        public class Settings
        {
            public UITransform EntryParent;
            public UITransform EntryPrefab;

            public UITransform Parent;

            public UITextMesh TitleText;

            public UIButton ExitButton;
            public UIButton LoadGameButton;
            public UIButton SaveGameButton;

            public UITextMeshInputField InputField;
            public UIRawImage Minimap;
            public UITextMesh Info;

            public UITransform SaveDisclaimer;

            public UITransform FilterButtonsParent;
            public UIButton ReleasableFilterButton;
            public UIButton UnfinishedFilterButton;
            public UIButton ExperimentalFilterButton;
        }

        public enum Mode
        {
            Load,
            Save
        }

        private ILocalizationHandler _localization;

        private SaveLoadToolEntryUI.Pool _entryPool;

        private ILoadTool _loadTool;

        private ISaveTool _saveTool;

        private IMenuSystem _menuSystem;

        private IToolbox _toolbox;

        private SaveLoadToolUI.Settings _settings;

        private SaveLoadToolUI.Mode _currentMode;
        private LoadTool.MapData _selectedMapData;

        private IInputManager _inputManager;

        private IClientSettings _clientSettings;

        /// <summary>
        /// Holds the content profiles a map must match to be listed. It is replaced as a whole by
        /// each filter handler and starts with Released only.
        /// </summary>
        private List<ContentProfileType> _currentFilters = new List<ContentProfileType>() { ContentProfileType.Released };
        /// <summary>
        /// Tracks every spawned row, so each can be unsubscribed and despawned before the list is
        /// rebuilt.
        /// </summary>
        private List<SaveLoadToolEntryUI> _activeEntries = new List<SaveLoadToolEntryUI>();

        public SaveLoadToolUI(SaveLoadToolUI.Settings settings, ILocalizationHandler localization, SaveLoadToolEntryUI.Pool entryPool, ILoadTool loadTool, ISaveTool saveTool, IMenuSystem menuSystem, IToolbox toolbox, IInputManager inputManager, IClientSettings clientSettings)
        {
            _settings = settings;
            _localization = localization;
            _entryPool = entryPool;
            _loadTool = loadTool;
            _saveTool = saveTool;
            _menuSystem = menuSystem;
            _toolbox = toolbox;
            _inputManager = inputManager;
            _clientSettings = clientSettings;
        }

        public void Initialize()
        {
            _settings.ExitButton.OnClicked += HandleCloseButtonClicked;
            _settings.LoadGameButton.OnClicked += HandleLoadGameButtonClicked;
            _settings.SaveGameButton.OnClicked += HandleSaveGameButtonClicked;
            _settings.InputField.OnInputFieldChanged += HandleInputFieldValueChanged;
            _settings.ReleasableFilterButton.OnClicked += HandleReleaseableFilterClicked;
            _settings.UnfinishedFilterButton.OnClicked += HandleUnfinishedFilterClicked;
            _settings.ExperimentalFilterButton.OnClicked += HandleExperimentalFilterClicked;

            _settings.InputField.SetContentType(InputFieldContentType.Standard);
            _settings.InputField.SetLineType(InputFieldLineType.SingleLine);

            _toolbox.OnToolStarted += HandleToolStarted;
            _toolbox.OnToolStopped += HandleToolStopped;

            // Applies the default Released filter at startup. This also sets up the filter buttons
            // and fills the list.
            HandleReleaseableFilterClicked();
        }

        public void Dispose()
        {
            _settings.ExitButton.OnClicked -= HandleCloseButtonClicked;
            _settings.LoadGameButton.OnClicked -= HandleLoadGameButtonClicked;
            _settings.SaveGameButton.OnClicked -= HandleSaveGameButtonClicked;
            _settings.InputField.OnInputFieldChanged -= HandleInputFieldValueChanged;

            _toolbox.OnToolStarted -= HandleToolStarted;
            _toolbox.OnToolStopped -= HandleToolStopped;

            _settings.ReleasableFilterButton.OnClicked -= HandleReleaseableFilterClicked;
            _settings.UnfinishedFilterButton.OnClicked -= HandleUnfinishedFilterClicked;
            _settings.ExperimentalFilterButton.OnClicked -= HandleExperimentalFilterClicked;
        }

        private void QuickSave()
        {
            // The mode is set so that a later Close or tool stop cancels the save tool rather than
            // the load tool.
            _currentMode = SaveLoadToolUI.Mode.Save;

            // let the tool choose the filename; file will persist until alt+f4, so it is should be fine to do this
            _saveTool.Name = _saveTool.GetFileName();

            // Making the disclaimer the last sibling draws it above the other children of its
            // parent while the save runs.
            _settings.SaveDisclaimer.Active = true;
            _settings.SaveDisclaimer.MakeLastSibling();

            _saveTool.Save()
                     .Wait(error =>
                      {
                          _settings.SaveDisclaimer.Active = false;

                          // if there was an error, the save was not succesfull -> this can happen if for example we couldn't write the file since it is open in windows (or excel)
                          if (error != FileErrorCodes.None)
                          {
                              // Open save tool, to allow the user to enter a different name. To avoid accidental overwrites, we don't attempt to save and close again, so the player will have the
                              // chance to see what is wrong.
                              Open(SaveLoadToolUI.Mode.Save);
                          }
                      });
        }

        public void Open(SaveLoadToolUI.Mode mode)
        {
            _currentMode = mode;

            // The exit button always reads Cancel, in both modes.
            _settings.ExitButton.Text = _localization.GetText("Common/Cancel");

            _settings.LoadGameButton.Active = _currentMode == SaveLoadToolUI.Mode.Load;
            _settings.SaveGameButton.Active = _currentMode == SaveLoadToolUI.Mode.Save;

            // Escape closes the dialog at the menu overlay level. Close removes this registration
            // again through Unregister(this).
            _inputManager.AddInputCallback(InputLevel.MenuOverlay, KeyCode.Escape, Close);

            switch (_currentMode)
            {
                case Mode.Load:
                    _settings.InputField.Interactable = false;
                    // Loading needs a selected map, so the load button stays disabled until
                    // SetupSelectedSave enables it.
                    _settings.LoadGameButton.Interactable = false;

                    _settings.LoadGameButton.Text = GetText("LoadMapButton");

                    _settings.Info.Text = GetText("ClickToSelect");

                    _settings.TitleText.Text = GetText("HeaderLoad");

                    break;

                case Mode.Save:
                    _settings.InputField.Interactable = true;
                    // The save name starts as the name the save tool proposes, and the info text
                    // mirrors it.
                    _settings.InputField.InputFieldValue = _saveTool.GetFileName();

                    _settings.Info.Text = _settings.InputField.InputFieldValue;

                    _settings.SaveGameButton.Interactable = true;

                    _settings.SaveGameButton.Text = GetText("SaveMapButton");

                    _settings.TitleText.Text = GetText("HeaderSave");
                    break;
            }

            // The list is rebuilt asynchronously, so the panel may show before its rows arrive.
            SpawnEntries();

            _settings.Parent.Active = true;
        }

        private void Close()
        {
            _settings.Parent.Active = false;

            DespawnAllEntries();

            switch (_currentMode)
            {
                case Mode.Load:
                    _loadTool.Cancel();
                    break;

                case Mode.Save:
                    _saveTool.Cancel();
                    break;
            }

            // This must run after the tool is cancelled, so the Escape callback added in Open does
            // not remain.
            _inputManager.Unregister(this);
        }

        private string GetText(string textKey)
        {
            return _localization.GetText("LevelEditor/SaveLoadToolUI/" + textKey);
        }

        private void HandleCloseButtonClicked()
        {
            Close();
        }

        private void SetupSelectedSave(LoadTool.MapData mapData)
        {
            _selectedMapData = mapData;

            var metadata = _selectedMapData.Metadata;

            // A map without an image clears the minimap.
            _settings.Minimap.Texture = metadata.Image?.Texture;
            // In Save mode, selecting an existing map puts its file name into the input field, so
            // saving writes under that name.
            _settings.InputField.InputFieldValue = System.IO.Path.GetFileNameWithoutExtension(mapData.Path);

            _settings.Info.ClearText();
            _settings.Info.AppendStats(_localization.GetText("Adventure/MapFormat/Name"), _localization.GetText(mapData.Metadata.Name));
            // The map's width is shown as a MapSize value.
            _settings.Info.AppendStats(_localization.GetText("Adventure/MapFormat/Size"), (MapSize)metadata.Size.x);
            _settings.Info.AppendStats(_localization.GetText("Adventure/MapFormat/Players"), metadata.Players);
            _settings.Info.AppendStats(_localization.GetText("Adventure/MapFormat/Description"), "");        // add newline
            _settings.Info.AppendText(_localization.GetText(mapData.Metadata.Description));

            switch (_currentMode)
            {
                case Mode.Load:
                    _settings.LoadGameButton.Interactable = true;
                    break;

                case Mode.Save:
                    _settings.SaveGameButton.Interactable = true;
                    break;
            }
        }

        private void SpawnEntries()
        {
            // The rows are replaced inside the callback. Because DespawnAllEntries runs first
            // there, a repeated call, such as a filter change while the dialog is open, leaves
            // only one set of rows.
            _loadTool.GetListOfLevels()
                    .Wait(allMaps =>
                    {
                        DespawnAllEntries();

                        // The maps are walked in reverse because each spawn moves its row to the
                        // top. The list therefore ends up showing the maps in the tool's original
                        // order.
                        foreach(var map in allMaps.Reverse())
                        {
                            // A map is shown only if its content profile is in the current filter.
                            // An empty filter list would show nothing.
                            if(_currentFilters.Contains(map.ContentProfile))
                            {
                                SaveLoadToolEntryUI entry = _entryPool.Spawn(map);
                                entry.OnClicked += HandleEntryClicked;

                                _activeEntries.Add(entry);
                            }
                        }
                    });
        }

        private void DespawnAllEntries()
        {
            foreach(SaveLoadToolEntryUI entry in _activeEntries)
            {
                entry.OnClicked -= HandleEntryClicked;
                // The click handler is removed before despawning, because the pooled row keeps its
                // delegate when it is reused.
                _entryPool.Despawn(entry);
            }

            _activeEntries.Clear();
        }

        #region Content Profiles

        /// <summary>
        /// Each filter handler replaces the whole filter, so only one filter button's set of
        /// profiles is active at a time.
        /// </summary>
        private void HandleExperimentalFilterClicked()
        {
            _currentFilters.Clear();
            _currentFilters.Add(ContentProfileType.Experimental);

            EvaluateFilterButtons();

            SpawnEntries();
        }

        private void HandleUnfinishedFilterClicked()
        {
            _currentFilters.Clear();
            _currentFilters.Add(ContentProfileType.Unfinished);

            EvaluateFilterButtons();

            SpawnEntries();
        }

        private void HandleReleaseableFilterClicked()
        {
            _currentFilters.Clear();
            _currentFilters.Add(ContentProfileType.Released);

            // Maintenance maps are grouped with released ones whenever the debug content profile
            // includes Maintenance.
            if (_clientSettings.Debug.ContentProfile.IsIncludedInProfile(ContentProfileType.Maintenance))
            {
                _currentFilters.Add(ContentProfileType.Maintenance);
            }

            EvaluateFilterButtons();

            SpawnEntries();
        }

        private void EvaluateFilterButtons()
        {
            // The filter bar is hidden when the debug content profile is exactly Released.
            _settings.FilterButtonsParent.Active = _clientSettings.Debug.ContentProfile != ContentProfileType.Released;

            // The button for the filter already in use is disabled. The Released button is also
            // disabled when only Maintenance is active.
            _settings.ReleasableFilterButton.Interactable = !_currentFilters.Contains(ContentProfileType.Released) && !_currentFilters.Contains(ContentProfileType.Maintenance);
            _settings.UnfinishedFilterButton.Interactable = !_currentFilters.Contains(ContentProfileType.Unfinished);
            _settings.ExperimentalFilterButton.Interactable = !_currentFilters.Contains(ContentProfileType.Experimental);

            // A filter button is visible only if the debug profile includes its type. The Released
            // button also shows when Maintenance is included.
            _settings.ReleasableFilterButton.Active = _clientSettings.Debug.ContentProfile.IsIncludedInProfile(ContentProfileType.Released) || _clientSettings.Debug.ContentProfile.IsIncludedInProfile(ContentProfileType.Maintenance);
            _settings.UnfinishedFilterButton.Active = _clientSettings.Debug.ContentProfile.IsIncludedInProfile(ContentProfileType.Unfinished);
            _settings.ExperimentalFilterButton.Active = _clientSettings.Debug.ContentProfile.IsIncludedInProfile(ContentProfileType.Experimental);
        }

        #endregion

        #region Events

        private void HandleSaveGameButtonClicked()
        {
            Debug.Log("HandleSaveGameButtonClicked");

            // The file name comes from whatever is in the input field at the moment of the click.
            _saveTool.Name = _settings.InputField.InputFieldValue;

            _settings.SaveDisclaimer.Active = true;
            _settings.SaveDisclaimer.MakeLastSibling();

            var async = _saveTool.Save();

            Debug.Log($"Async Start: {async.GetHashCode()}");

            async.Wait(error =>
            {
                    Debug.Log("Close me baby");

                _settings.SaveDisclaimer.Active = false;

                // The dialog closes once the save succeeds; if it fails, the dialog stays open so
                // the user can see the save did not happen and choose a different name.
                if (error == FileErrorCodes.None)
                {
                    Close();
                }
            });
        }

        private void HandleLoadGameButtonClicked()
        {
            _loadTool.Load(_selectedMapData)
                     .Wait(success =>
                      {
                          if (!success)
                          {
                              // A failed load first shows an error message and closes the dialog
                              // only after the user confirms it. A successful load closes the
                              // dialog at once.
                              _menuSystem.ShowMessage(null, _menuSystem.Localization.GetText("LevelEditor/Tool/Load/Error"), _menuSystem.Localization.GetText("Common/Confirm"))
                                        .Wait(x => Close());
                          }
                          else
                          {
                              Close();
                          }
                      });
        }

        private void HandleInputFieldValueChanged(IUITextMeshInputField inputField)
        {
            bool IsValidFilename(string testName)
            {
                // The name is rejected if it holds any character from the platform's invalid path
                // characters, which are escaped to form a regex character class.
                Regex containsABadCharacter = new Regex("[" + Regex.Escape(new string(System.IO.Path.GetInvalidPathChars())) + "]");
                if (containsABadCharacter.IsMatch(testName))
                {
                    return false;
                }
                return true;
            }

            // The save button is always disabled in Load mode. In Save mode it is enabled only for
            // a valid name, so for example an invalid name like "a|b" (on platforms where | is an
            // invalid path character) disables it.
            _settings.SaveGameButton.Interactable = _currentMode == Mode.Save && IsValidFilename(inputField.InputFieldValue);

            if (_currentMode == Mode.Save)
            {
                _settings.Info.Text = _settings.InputField.InputFieldValue;
            }
        }

        private void HandleEntryClicked(LoadTool.MapData mapData)
        {
            SetupSelectedSave(mapData);
        }

        #region Toolbox

        private void HandleToolStarted(Tool currentTool)
        {
            // QuickSave saves without opening the dialog, while Load and Save open it in the
            // matching mode. Any other tool is ignored.
            switch (currentTool)
            {
                case Tool.QuickSave:
                    QuickSave();
                    break;

                case Tool.Load:
                case Tool.Save:
                    Open(currentTool == Tool.Load ? Mode.Load : Mode.Save);
                    break;
            }
        }

        private void HandleToolStopped(Tool tool)
        {
            if (tool == Tool.Load || tool == Tool.Save || tool == Tool.QuickSave)
            {
                // Load and Save tool might be closed by something else (like the menu system), so we
                // need to close the ui if it is still open.
                if (_settings.Parent.Active)
                {
                    Close();
                }
            }
        }

        #endregion

        #endregion
    }
}
