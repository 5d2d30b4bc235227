/*
 * Runs the level editor's overlay for choosing a map to load or naming a file to save, with
 * SetMode switching between the two. SetMode sets up the buttons and fields for the chosen mode,
 * registers the exit input, asks the load tool for the map list and shows the panel. Close hides
 * the panel, returns the pooled entries and raises OnClosed. The list is filtered by content
 * profile and then, in place, by the search text; clicking an entry fills the title, minimap
 * preview and stats. Saves run through the save tool behind a progress overlay, and QuickSave
 * keeps a pending result that the save, cancel and error paths complete.
 */
using System;
using SongsOfConquest.Client.InputManagement;
using SongsOfConquest.Client.Menu;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Editor.UI;
using SongsOfConquest.LevelEditor.Analytics;
using SongsOfConquest.LevelEditor.Overlays;
using UnityEngine;
using Zenject;
using Fennelia.UI.Menu;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fennelia.Utilities;
using SongsOfConquest.Client.Menu.Popup;

namespace SongsOfConquest.LevelEditor {
  public class SaveLoadWindow : MonoBehaviour, IWindow {
    /// <summary>
    /// In Load the search field is shown and the load button stays disabled until a map is
    /// selected; in SaveAs the filename field is shown, prefilled from the current map's path name.
    /// </summary>
    public enum Mode {
      Load,
      SaveAs
    }

    [SerializeField] private Transform _entryParent;
    [SerializeField] private SaveLoadWindowEntry _entryPrefab;

    [SerializeField] private UITransform _parent;

    [SerializeField] private UITextMesh _titleText;
    [SerializeField] private UIButton _exitButton;
    [SerializeField] private UIButton _loadGameButton;
    [SerializeField] private UIButton _saveGameButton;
    [SerializeField] private UITextMesh _mapTitle;
    [SerializeField] private UITextMeshInputField _inputField;
    [SerializeField] private UITextMeshInputField _searchField;
    [SerializeField] private UIRawImage _minimap;
    [SerializeField] private UITextMesh _info;
    [SerializeField] private UITransform _filterButtonsParent;
    [SerializeField] private UIButton _releasableFilterButton;
    [SerializeField] private UIButton _unfinishedFilterButton;
    [SerializeField] private UIButton _experimentalFilterButton;
    [SerializeField] private MiniMapPreviewHandler _miniMapPreviewHandler;

    [Inject] private ILocalizationHandler _localization = null!;
    [Inject] private ILoadTool _loadTool = null!;
    [Inject] private ISaveTool _saveTool = null!;
    [Inject] private IMenuSystem _menuSystem = null!;
    [Inject] private IInputManager _inputManager = null!;
    [Inject] private IClientSettings _clientSettings = null!;
    [Inject] private DiContainer _container = null!;
    [Inject] private IWindowManger _windowManger = null!;
    [Inject] private IMapEntityManifestRetriever _manifestRetriever = null!;
    [Inject] private IObjectSerializer _objectSerializer = null!;
    [Inject] private ILevelEditorFacade _facade = null!;

    private Mode _currentMode;
    /// <summary>
    /// Set by SetupSelectedSave; while its Map is null, SpawnEntries selects the first listed map
    /// automatically. Close does not reset it, so reopening keeps the previous selection.
    /// </summary>
    private LoadTool.MapData _selectedMapData;
    private SimpleGameObjectPool<SaveLoadWindowEntry> _entryPool;
    /// <summary>
    /// Result returned to the caller of QuickSave: it completes true after a successful save and
    /// false on cancel or after a save error message. Only QuickSave assigns it, so later saves and
    /// cancels complete this same object.
    /// </summary>
    private Async<bool>? _quickSaveAsync;

    /// <summary>
    /// Starts with Releasable_Demo only, but Initialize replaces it at once with Releasable plus
    /// Releasable_Demo.
    /// </summary>
    private List<ContentProfileType> _currentFilters =
      new List<ContentProfileType> { ContentProfileType.Releasable_Demo };

    /// <summary>
    /// Entries currently taken from the pool. The search handler toggles their visibility, and
    /// DespawnAllEntries unhooks them and returns them.
    /// </summary>
    private List<SaveLoadWindowEntry> _activeEntries = new List<SaveLoadWindowEntry>();

    /// <summary>
    /// Zenject calls this after injection. Applying the default Releasable filter at the end
    /// already starts one asynchronous map list request.
    /// </summary>
    [Inject]
    public void Initialize() {
      _parent.FillParent();
      _entryPool = new SimpleGameObjectPool<SaveLoadWindowEntry>(_entryPrefab, _entryParent, _container);

      _exitButton.OnClicked += HandleCloseButtonClicked;
      _loadGameButton.OnClicked += HandleLoadGameButtonClicked;
      _saveGameButton.OnClicked += HandleSaveGameButtonClicked;
      _inputField.OnInputFieldChanged += HandleInputFieldValueChanged;
      _searchField.OnInputFieldChanged += HandleSearchFieldValueChanged;
      // These handlers are lambdas and cannot be removed with -=, so OnDestroy sets these events
      // to null instead.
      _releasableFilterButton.OnClicked += () => HandleFilterClicked(ContentProfileType.Releasable);
      _unfinishedFilterButton.OnClicked += () => HandleFilterClicked(ContentProfileType.Unfinished);
      _experimentalFilterButton.OnClicked += () => HandleFilterClicked(ContentProfileType.Experimental);

      _inputField.SetContentType(InputFieldContentType.Standard);
      _inputField.SetLineType(InputFieldLineType.SingleLine);

      _searchField.SetContentType(InputFieldContentType.Standard);
      _searchField.SetLineType(InputFieldLineType.SingleLine);

      HandleFilterClicked(ContentProfileType.Releasable);
    }

    private void OnDestroy() {
      _exitButton.OnClicked -= HandleCloseButtonClicked;
      _loadGameButton.OnClicked -= HandleLoadGameButtonClicked;
      _saveGameButton.OnClicked -= HandleSaveGameButtonClicked;
      _inputField.OnInputFieldChanged -= HandleInputFieldValueChanged;
      _searchField.OnInputFieldChanged -= HandleSearchFieldValueChanged;
      _releasableFilterButton.OnClicked = null;
      _unfinishedFilterButton.OnClicked = null;
      _experimentalFilterButton.OnClicked = null;
    }

    #region Handlers

    /// <summary>
    /// Matches the trimmed, lower-cased input as a substring of either the localized map name or
    /// the file name, and an empty input shows everything. For example, "  Rift " becomes "rift"
    /// and matches a file named "rift_valley". Entries are only hidden with SetActive and stay in
    /// _activeEntries.
    /// </summary>
    private void HandleSearchFieldValueChanged(IUITextMeshInputField inputField) {
      var userInput = inputField.InputFieldValue.Trim().ToLower();

      foreach (SaveLoadWindowEntry activeEntry in _activeEntries) {
        var showEntry = string.IsNullOrEmpty(userInput)
                        || activeEntry.LocalizedMapName.ToLower().Contains(userInput)
                        || activeEntry.FileName.ToLower().Contains(userInput);

        activeEntry.gameObject.SetActive(showEntry);
      }
    }

    /// <summary>
    /// The mode must be stored first, because SetupSelectedSave, which may run from the
    /// SpawnEntries callback, reads it to decide which button to enable.
    /// </summary>
    public void SetMode(Mode mode) {
      _currentMode = mode;
      _exitButton.Text = _localization.GetText("Common/Cancel");
      _loadGameButton.Active = _currentMode == Mode.Load;
      _saveGameButton.Active = _currentMode == Mode.SaveAs;

      // The callback is added on every call; Close removes this window's input registrations
      // through Unregister(this).
      _inputManager.AddInputCallback(InputLevel.Menu, InputActions.UI.ExitMenu, Close);

      switch (_currentMode) {
        case Mode.Load:
          _searchField.Active = true;
          // Clears the search text without raising the search handler, since SpawnEntries rebuilds
          // the whole list with every entry visible.
          _searchField.SetTextWithoutNotify(string.Empty);
          _inputField.Active = false;
          _loadGameButton.Interactable = false;
          _loadGameButton.Text = GetText("LoadMapButton");
          _info.Text = GetText("ClickToSelect");
          _titleText.Text = GetText("HeaderLoad");
          break;
        case Mode.SaveAs:
          _searchField.Active = false;
          _inputField.Active = true;
          // Prefills the current map's path name and echoes it in the info panel, which
          // HandleInputFieldValueChanged keeps in sync while the user types.
          _inputField.InputFieldValue = _saveTool.GetFileName();
          _info.Text = _inputField.InputFieldValue;
          _saveGameButton.Interactable = true;
          _saveGameButton.Text = GetText("SaveMapButton");
          _titleText.Text = GetText("HeaderSave");
          break;
      }

      // SpawnEntries is asynchronous, so the panel opens straight away and the list fills in when
      // the load tool answers.
      SpawnEntries();
      Open();
    }

    /// <summary>
    /// Saves under the map's current path name without opening the window. On success the returned
    /// Async completes true. On any error the window opens in SaveAs mode, and the Async stays
    /// pending until that save finishes or the user cancels.
    /// </summary>
    public Async<bool> QuickSave() {
      _quickSaveAsync = new Async<bool>();
      _saveTool.Name = _saveTool.GetFileName();
      ShowSaveProgress();

      _saveTool.Save()
        .Wait(error => {
          HideSaveProgress();

          if (error == FileErrorCodes.Success) {
            _quickSaveAsync?.Complete(true);
            return;
          }

          SetMode(Mode.SaveAs);
        });

      return _quickSaveAsync;
    }

    #endregion

    #region IWindow

    public Action OnClosed { get; set; }

    public bool ShowFromStart => false;
    public WindowType Type => WindowType.Overlay;
    /// <summary>
    /// Follows the active state of _parent, which Open and Close toggle.
    /// </summary>
    public bool IsOpen => _parent.Active;

    public void Open() {
      _parent.Active = true;
    }

    /// <summary>
    /// Hides the panel, returns the entries, drops the input registrations and notifies the window
    /// owner. Several save and load paths call it, sometimes more than once for a single action.
    /// </summary>
    public void Close() {
      _parent.Active = false;

      DespawnAllEntries();
      _inputManager.Unregister(this);
      OnClosed?.Invoke();
    }

    #endregion

    #region Private

    /// <summary>
    /// Prefixes the key with the namespace name; for example, "HeaderLoad" looks up
    /// "LevelEditor/SaveLoadToolUI/HeaderLoad".
    /// </summary>
    private string GetText(string textKey) => _localization.GetText($"{nameof(LevelEditor)}/SaveLoadToolUI/{textKey}");

    private void HandleCloseButtonClicked() {
      // Cancelling while a quick save is pending reports false to its caller.
      _quickSaveAsync?.Complete(false);
      Close();
    }

    /// <summary>
    /// Runs on entry clicks and on the automatic first selection. It fills the title, minimap
    /// texture, starting-location preview, filename field and stats, then enables the action button
    /// for the current mode.
    /// </summary>
    private void SetupSelectedSave(LoadTool.MapData mapData) {
      _selectedMapData = mapData;
      MapFormat.AdventureMapMetadata metaData = _selectedMapData.Map.Metadata;

      _mapTitle.Text = _localization.TryGetText(mapData.Map.Metadata.Name, mapData.Map.Metadata.Name);
      _minimap.Texture = metaData.Image?.Texture;

      List<MiniMapPreviewStartingLocation> startingLocations =
        MiniMapPreviewStartingLocation.ExtractStartingLocations(mapData.Map, _manifestRetriever, _objectSerializer);

      _miniMapPreviewHandler.Refresh(startingLocations, mapData.Map.Metadata.Size, GetAllTeamColors());

      // Copies the selected file's name into the save field, so SaveAs writes to that name unless
      // the user edits it; "Maps/Rift.map" gives "Rift".
      _inputField.InputFieldValue = Path.GetFileNameWithoutExtension(mapData.Path.Path);

      _info.ClearText();
      _info.AppendStats(_localization.GetText($"Adventure/MapFormat/{nameof(metaData.Name)}"),
        _localization.GetText(mapData.Map.Metadata.Name));

      // Only the x dimension is used, cast to MapSize.
      _info.AppendStats(_localization.GetText($"Adventure/MapFormat/{nameof(metaData.Size)}"),
        (MapSize)metaData.Size.x);

      _info.AppendStats(_localization.GetText($"Adventure/MapFormat/{nameof(metaData.Players)}"),
        metaData.GetHumanPlayerCount());

      _info.AppendStats(_localization.GetText($"Adventure/MapFormat/{nameof(metaData.Description)}"), "");

      _info.AppendText(_localization.GetText(mapData.Map.Metadata.Description));

      // Always builds 8 colour ids. Slot i defaults to i and is replaced by the map's forced
      // colour for that slot when one exists and is not Neutral. Forced colours [Neutral, X] give
      // [0, (int)X, 2, 3, 4, 5, 6, 7].
      List<int> GetAllTeamColors() {
        MapFormat map = mapData.Map;
        List<int> list = new List<int>();

        for (int i = 0; i < 8; i++) {
          int colorId = i;

          if (map.Metadata.ForcedTeamColors.Length != 0 &&
              i < map.Metadata.ForcedTeamColors.Length) {
            MapFormat.AdventureMapMetadata.ForcedTeamColor store = map.Metadata.ForcedTeamColors[i];

            if (store.Color != TeamColor.Neutral) {
              colorId = (int)store.Color;
            }
          }

          list.Add(colorId);
        }

        return list;
      }

      // The action button is enabled only once a map is known; any mode other than Load or SaveAs
      // throws.
      switch (_currentMode) {
        case Mode.Load:
          _loadGameButton.Interactable = true;
          break;
        case Mode.SaveAs:
          _saveGameButton.Interactable = true;
          break;
        default:
          throw new NotImplementedException($"Missing implementation for {_currentMode}");
      }
    }

    /// <summary>
    /// The callback despawns the old entries first, so repeated calls from filter clicks and
    /// SetMode don't pile up rows. The list is walked in reverse and each entry is moved to first
    /// sibling, which keeps the original order on screen: for [a, b, c], c is placed first, then b
    /// before it, then a, giving a, b, c.
    /// </summary>
    private void SpawnEntries() {
      _loadTool.GetListOfLevels().Wait(allMaps => {
        DespawnAllEntries();

        foreach (LoadTool.MapData mapData in allMaps.Reverse()) {
          if (!_currentFilters.Contains(mapData.ContentProfile)) {
            continue;
          }

          SaveLoadWindowEntry entry = _entryPool.Spawn();
          entry.transform.SetAsFirstSibling();
          entry.Initialize(mapData);
          entry.OnClicked += SetupSelectedSave;
          _activeEntries.Add(entry);
        }

        // Picks the first map of the list returned by the load tool, and only when nothing has
        // been selected yet.
        if (allMaps.Length != 0 && _selectedMapData.Map == null) {
          SetupSelectedSave(allMaps[0]);
        }
      });
    }

    /// <summary>
    /// Click handlers are removed before despawning because the pool reuses instances and
    /// SpawnEntries subscribes again on every spawn; without this, one click would call
    /// SetupSelectedSave several times.
    /// </summary>
    private void DespawnAllEntries() {
      foreach (SaveLoadWindowEntry spawnableViewModel in _activeEntries) {
        spawnableViewModel.OnClicked -= SetupSelectedSave;
        _entryPool.Despawn(spawnableViewModel);
      }

      _activeEntries.Clear();
    }

    /// <summary>
    /// Only one filter is active at a time, except that Releasable also includes Releasable_Demo.
    /// The search text is cleared silently because the list is rebuilt.
    /// </summary>
    private void HandleFilterClicked(ContentProfileType contentProfile) {
      _searchField.SetTextWithoutNotify(string.Empty);
      _currentFilters.Clear();
      _currentFilters.Add(contentProfile);

      if (contentProfile == ContentProfileType.Releasable) {
        _currentFilters.Add(ContentProfileType.Releasable_Demo);
      }

      EvaluateFilterButtons();
      SpawnEntries();
    }

    private void EvaluateFilterButtons() {
      // The filter bar appears only when the debug content profile compares greater than
      // Releasable.
      _filterButtonsParent.Active = _clientSettings.Debug.ContentProfile > ContentProfileType.Releasable;

      // The button for the active filter is disabled, so clicking it again cannot rebuild the same
      // list.
      _releasableFilterButton.Interactable =
        !_currentFilters.Contains(ContentProfileType.Releasable_Demo)
        && !_currentFilters.Contains(ContentProfileType.Releasable);

      _unfinishedFilterButton.Interactable =
        !_currentFilters.Contains(ContentProfileType.Unfinished);

      _experimentalFilterButton.Interactable =
        !_currentFilters.Contains(ContentProfileType.Experimental);

      // Each button is shown only when the debug profile includes its content type.
      _releasableFilterButton.Active =
        _clientSettings.Debug.ContentProfile.IsIncludedInProfile(ContentProfileType.Releasable_Demo) ||
        _clientSettings.Debug.ContentProfile.IsIncludedInProfile(ContentProfileType.Releasable);

      _unfinishedFilterButton.Active = _clientSettings.Debug.ContentProfile.IsIncludedInProfile(ContentProfileType.Unfinished);
      _experimentalFilterButton.Active = _clientSettings.Debug.ContentProfile.IsIncludedInProfile(ContentProfileType.Experimental);
    }
    #endregion

    #region Buttons

    /// <summary>
    /// The window closes as soon as the save is started. The completion callback closes it again
    /// and reports the result to any pending quick save.
    /// </summary>
    private void HandleSaveGameButtonClicked() {
      _saveTool.Name = _inputField.InputFieldValue;
      ShowSaveProgress();

      _saveTool.Save()
        .Wait(error => {
          HideSaveProgress();

          if (error != FileErrorCodes.Success) {
            // On failure the error code's name goes into the message, and the quick-save result
            // and the close wait until the user confirms.
            _menuSystem.ShowMessage(null,
              _menuSystem.Localization.GetText("LevelEditor/Tool/Save/Error", error.ToString())
              , _menuSystem.Localization.GetText("Common/Confirm"))
            .Wait(_ => {
              _quickSaveAsync?.Complete(false);
              Close();
            });
            return;
          }

          _quickSaveAsync?.Complete(true);
          Close();
        });

      Close();
    }

    /// <summary>
    /// Loads the current selection, then closes after success or after the user confirms the
    /// failure message.
    /// </summary>
    private void HandleLoadGameButtonClicked() {
      _loadTool.Load(_selectedMapData)
        .Wait(success => {
          if (!success) {
            _menuSystem.ShowMessage(null, _menuSystem.Localization.GetText("LevelEditor/Tool/Load/Error")
              , _menuSystem.Localization.GetText("Common/Confirm"))
            .Wait(_ => {
              Close();
            });
          } else {
            Close();
          }
        });
    }

    /// <summary>
    /// The save button is enabled only in SaveAs mode and when the name contains none of
    /// Path.GetInvalidPathChars, checked with a regex character class built from that escaped set.
    /// An empty name contains no bad character and passes.
    /// </summary>
    private void HandleInputFieldValueChanged(IUITextMeshInputField inputField) {
      bool IsValidFilename(string testName) {
        var containsABadCharacter =
          new System.Text.RegularExpressions.Regex("[" + System.Text.RegularExpressions.Regex.Escape(new string(Path.GetInvalidPathChars())) + "]");

        if (containsABadCharacter.IsMatch(testName)) {
          return false;
        }

        return true;
      }

      _saveGameButton.Interactable = _currentMode == Mode.SaveAs && IsValidFilename(inputField.InputFieldValue);

      if (_currentMode == Mode.SaveAs) {
        _info.Text = _inputField.InputFieldValue;
      }
    }

    private void ShowSaveProgress() {
      // Every save path in this class closes this overlay in its completion callback through
      // HideSaveProgress.
      _windowManger.Open<MapEditorProgressOverlay>().SetText(_localization.GetText("LevelEditor/SavingDisclaimer"));
    }

    private void HideSaveProgress() {
      _windowManger.Close<MapEditorProgressOverlay>();
    }

    #endregion
  }
}
