/*
 * Window where the editor user sets each player's quick-play options before playing. Open fetches
 * the play tool's shared settings object and sets up one pooled entry per map player. Dropdown
 * events write into that object by team id, then refresh every active entry. Confirm stores the
 * edits into the map, and Cancel reloads them from it and throws the edits away; both then close
 * the window, which recycles the entries.
 */
using System;
using Fennelia.Utilities;
using SongsOfConquest.Client.Adventure.Menu.Lobby;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using UnityEngine;
using Fennelia.UI.Menu;
using SongsOfConquest.Client.Menu;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
  public class PlayToolSettingsUI : UITransform, IInitializable, IWindow
  {
    [SerializeField]
    private UITextMesh _titleText = null;
    [SerializeField]
    private PlayerToolSettingsEntry _entryPrefab = null;
    [SerializeField]
    private UIButton _confirmButton = null;
    [SerializeField]
    private UIButton _cancelButton = null;
    [SerializeField]
    private IconDropdown _iconDropdown = null;
    [SerializeField]
    private UIMultiSelectionPopup _multiSelectionPopup = null;
    [Inject]
    private DiContainer _container = null;
    [Inject]
    private IPlayTool _playTool = null;
    [Inject]
    private ILocalizationHandler _localizationHandler = null;
    [Inject]
    private ILevelEditorFacade _levelEditorFacade = null;

    /// <summary>
    /// Holds the same instance as PlayTool.GetSettings, not a copy, so the handlers edit the play
    /// tool's local settings directly.
    /// </summary>
    private QuickPlaySettings _currentSettings = null;
    private SimplePool<PlayerToolSettingsEntry> _entryPool = null;

    public Action OnClosed { get; set; }
    public bool ShowFromStart { get => false; }
    public WindowType Type { get => WindowType.Normal; }
    public bool IsOpen { get => Active; }

    public void Open()
    {
      Active = true;
      _currentSettings = _playTool.GetSettings();
	    var map = _levelEditorFacade.Serialization.GetMap();
	    int playerCount = map.Metadata.GetTotalPlayerCount();
      // Entries are set up for teams 0 up to playerCount - 1, and each one gets the shared
      // settings and popups.
      for (int i = 0; i < playerCount; i++)
      {
        PlayerToolSettingsEntry entry = _entryPool.Take();
        entry.Setup(i, map, _currentSettings, _iconDropdown, _multiSelectionPopup);
      }
    }

    public void Close()
    {
      // Returns all entries to the pool, so the next Open builds the list again from the current
      // map.
      _entryPool.RecycleAll();
      Active = false;
    }

    public void Initialize()
    {
      FillParent();
      // The prefab stays in the layout as a hidden template, and clones are created under its
      // parent.
      _entryPrefab.gameObject.SetActive(false);

      _entryPool = new SimplePool<PlayerToolSettingsEntry>(CreateEntry, 0, true, ActivateEntry, DeactivateEntry, DestroyEntry);

      _iconDropdown.OnChangeColor += HandlePlayerColorChanged;
      _iconDropdown.OnChangeFaction += HandlePlayerFactionChanged;
      _iconDropdown.OnChangeWielder += HandlePlayerWielderChanged;
      _iconDropdown.OnChangePartnership += HandlePlayerPartnershipChanged;
      _iconDropdown.OnChangeQuickPlayAIMode += HandlePlayerAiModeChanged;
      _confirmButton.OnClicked += Confirm;
      _cancelButton.OnClicked += Cancel;

      _localizationHandler.OnLanguageChanged += HandleLanguageChanged;
      HandleLanguageChanged();
    }

    private PlayerToolSettingsEntry CreateEntry()
    {
      // Instantiating through the DI container lets the clone's injected fields be filled.
      return _container.InstantiatePrefab(_entryPrefab, _entryPrefab.transform.parent).GetComponent<PlayerToolSettingsEntry>();
    }

    private static void ActivateEntry(PlayerToolSettingsEntry entry)
    {
      entry.gameObject.SetActive(true);
      // Moving the entry to the end keeps the rows in the order Take was called, so team 0 is
      // shown first.
      entry.transform.SetAsLastSibling();
    }

    private static void DeactivateEntry(PlayerToolSettingsEntry entry)
    {
      entry.gameObject.SetActive(false);
    }

    private static void DestroyEntry(PlayerToolSettingsEntry entry)
    {
      UnityEngine.Object.Destroy(entry.gameObject);
    }

    public override void Dispose()
    {
      _localizationHandler.OnLanguageChanged -= HandleLanguageChanged;

      _iconDropdown.OnChangeColor -= HandlePlayerColorChanged;
      _iconDropdown.OnChangeFaction -= HandlePlayerFactionChanged;
      _iconDropdown.OnChangeWielder -= HandlePlayerWielderChanged;
      _iconDropdown.OnChangePartnership -= HandlePlayerPartnershipChanged;
      _iconDropdown.OnChangeQuickPlayAIMode -= HandlePlayerAiModeChanged;
      base.Dispose();
    }

    private void HandlePlayerColorChanged(int colorIndex, int teamId)
    {
      // teamId is used directly as the index into Players.
      _currentSettings.Players[teamId].Color = colorIndex;
      // Every active entry is refreshed, not only the row of the team that changed.
      Refresh();
    }

    private void HandlePlayerFactionChanged(int factionIndex, int teamId)
    {
      _currentSettings.Players[teamId].FactionIndex = factionIndex;
      Refresh();
    }

    private void HandlePlayerWielderChanged(CommanderReference wielder, int teamId)
    {
      _currentSettings.Players[teamId].StartingWielder = wielder;
      Refresh();
    }

    private void HandlePlayerPartnershipChanged(int partnershipIndex, int teamId)
    {
      _currentSettings.Players[teamId].PartnershipIndex = partnershipIndex;
      Refresh();
    }

    private void HandlePlayerAiModeChanged(QuickPlaySettings.AiMode mode, int teamId)
	  {
	    _currentSettings.Players[teamId].AiMode = mode;
      Refresh();
    }

    private void HandleLanguageChanged()
    {
      _titleText.Text = _localizationHandler.GetText("LevelEditor/PlaySettings/Title");
      _confirmButton.Text = _localizationHandler.GetText("Common/Confirm");
      _cancelButton.Text = _localizationHandler.GetText("Common/Cancel");
    }

    private void Refresh()
    {
      foreach (PlayerToolSettingsEntry entry in _entryPool.GetActive())
      {
        entry.Refresh();
      }
    }

    private void Confirm()
    {
      // Copies the edited settings into the map metadata before closing.
      _playTool.StoreSettings();
      ((IWindow)this).Close();
    }

    private void Cancel()
    {
      // Overwrites the shared settings with the map's stored values, which throws away the edits
      // made in this window.
      _playTool.ClearSettings();
      ((IWindow)this).Close();
    }
  }
}
