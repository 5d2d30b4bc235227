/*
 * Builds a modal statistics summary of the map being edited, and also defines a window that shows
 * the local level folder and links to an external upload page. The statistics window rebuilds its
 * rows each time it opens. Refresh reads map metadata and placed map entities through the level
 * editor facade, turns each team's settings and the hostile placements into text, and adds header
 * and entry widgets to a container. Close empties that container again. The second window is
 * created by its installer through dependency injection. It wires its buttons in Initialize,
 * registers an exit-menu input callback while open, and removes its handlers in Dispose.
 */
using System;
using System.Linq;
using SongsOfConquest.Client;
using SongsOfConquest.Client.InputManagement;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Gamestate.Unit;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.UI;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
  public class MapEditorStatisticsWindow : UITransform, Fennelia.UI.Menu.IWindow
  {
    [Inject]
    private ILocalizationHandler _localization;

    [Inject]
    private ILevelEditorFacade _facade;

    [Inject]
    private IMenuFactoryCollection _factory;

    [Inject]
    private IObjectSerializer _objectSerializer;

    [Inject]
    private ITroopLookup _troopLookup;

    [SerializeField]
    private UITextMesh _titleText;

    /// <summary>
    /// Parent of every row that Refresh creates. Close destroys its children so that the next Open
    /// starts from empty.
    /// </summary>
    [SerializeField]
    private UITransform _container;

    [SerializeField]
    private UIButton _closeButton;

    public Action OnClosed { get; set; }
    public bool ShowFromStart => false;
    public Fennelia.UI.Menu.WindowType Type => Fennelia.UI.Menu.WindowType.Modal;
    public bool IsOpen => Active;

    /// <summary>
    /// Zenject calls this injected method after the fields are filled, so the close button is wired
    /// once.
    /// </summary>
    [Inject]
    private void Initialized()
    {
      _closeButton.OnClicked += Close;
    }

    public void Open()
    {
      Active = true;
      FillParent();

      // Refresh only adds rows. The rows from an earlier Open must already have been removed by
      // Close.
      Refresh();
    }

    public void Close()
    {
      Active = false;
      OnClosed?.Invoke();

      // Rows are destroyed after OnClosed runs. Without this step, the next Open would show every
      // row twice.
      _container.DestroyAllChildren(false);
    }

    private void Refresh()
    {
      _titleText.Text = _localization.GetText("LevelEditor/Window/Statistics");

      CreateMapSubtitle(_facade.Serialization.GetMap().Metadata.Name, _facade.Serialization.GetMap().Metadata.PathName);

      TeamInfo[] teamInfos = GetTeamInfo();
      // Teams are shown by zero-based index, so a map with three players gets headers ending in 0,
      // 1 and 2.
      for (var i = 0; i < teamInfos.Length; i++)
      {
        TeamInfo teamInfo = teamInfos[i];
        CreateHeader("LevelEditor/Window/Statistics/Team", i.ToString());
        CreateEntry("LevelEditor/Window/Statistics/Team/ForcedAi", teamInfo.ForcedAi);

        // Empty lists are skipped. Otherwise the entry shows the count, and its tooltip shows the
        // comma-separated names: two banned skills show 2, with both names on hover.
        if (teamInfo.StartingBuildings.Length > 0)
        {
          CreateEntry("LevelEditor/Window/Statistics/Team/StartingBuildings", teamInfo.StartingBuildings.Length, string.Join(", ", teamInfo.StartingBuildings));
        }

        if (teamInfo.BannedResearch.Length > 0)
        {
          CreateEntry("LevelEditor/Window/Statistics/Team/BannedResearch", teamInfo.BannedResearch.Length, string.Join(", ", teamInfo.BannedResearch));
        }

        if (teamInfo.BannedSkills.Length > 0)
        {
          CreateEntry("LevelEditor/Window/Statistics/Team/BannedSkills", teamInfo.BannedSkills.Length, string.Join(", ", teamInfo.BannedSkills));
        }

        if (teamInfo.BannedCommanders.Length > 0)
        {
          CreateEntry("LevelEditor/Window/Statistics/Team/BannedCommanders", teamInfo.BannedCommanders.Length, string.Join(", ", teamInfo.BannedCommanders));
        }

        if (teamInfo.BannedBuildings.Length > 0)
        {
          CreateEntry("LevelEditor/Window/Statistics/Team/BannedBuildings", teamInfo.BannedBuildings.Length, string.Join(", ", teamInfo.BannedBuildings));
        }
      }

      GetHostileData(out int hostilePlacementCount, out int hostileTotalValue, out int numberOfHostileTroops);

      CreateHeader("LevelEditor/Window/Statistics/Hostiles");
      CreateEntry("LevelEditor/Window/Statistics/Hostiles/TotalCount", hostilePlacementCount);
      CreateEntry("LevelEditor/Window/Statistics/Hostiles/TroopCount", numberOfHostileTroops);
      // Float division keeps the fraction, so 7 troops over 3 hostiles shows 2.33.
      CreateEntry("LevelEditor/Window/Statistics/Hostiles/TroopsPerHostile", ((float)numberOfHostileTroops / (float)hostilePlacementCount).ToString("F2"));
      CreateEntry("LevelEditor/Window/Statistics/Hostiles/TotalValue", hostileTotalValue.FormatGold());
      // Integer division truncates and is guarded against zero placements: 1000 gold over 3
      // hostiles gives 333, and no hostiles gives 0.
      CreateEntry("LevelEditor/Window/Statistics/Hostiles/ValuePerHostile", (hostilePlacementCount > 0 ? hostileTotalValue / hostilePlacementCount : 0).FormatGold());
    }

    private void CreateMapSubtitle(string mapName, string fileName)
    {
      // The map name is passed both as the key and as the fallback argument, so plain names that
      // are not localization keys can still be shown.
      IUITextMesh mapNameText = _factory.CreateTextMesh(_container, _localization.TryGetText(mapName, mapName));
      mapNameText.FontType = FontType.SubTitle;
      mapNameText.HorizontalAlignment = HorizontalAlignment.Center; 
      
      IUITextMesh fileNameText = _factory.CreateTextMesh(_container, fileName.Grey());
      fileNameText.FontType = FontType.SubSubTitle;
      fileNameText.HorizontalAlignment = HorizontalAlignment.Center; 
    }

    private void CreateHeader(string header, string suffix = "")
    {
      _factory.CreateDivider(_container, 32);
      // The suffix is added after a space even when it is empty, so the Hostiles header ends with
      // a trailing space.
      IUITextMesh text = _factory.CreateTextMesh(_container, _localization.GetText(header) + " " + suffix);
      text.FontType = FontType.Header;
      text.HorizontalAlignment = HorizontalAlignment.Center;
    }

    /// <summary>
    /// Each entry is a horizontal row with the label on the left and the value on the right. The
    /// value can be any object, including ints and preformatted strings, because it is turned into
    /// text with ToString and StatsRed.
    /// </summary>
    private void CreateEntry(string header, object value, string tooltip = "")
    {
      IUITransform container = _factory.CreateHorizontalLayout(_container, 8f);
      IUITextMesh headerText = _factory.CreateTextMesh(container, _localization.TryGetText(header, header));
      headerText.FontType = FontType.Paragraph;
      headerText.HorizontalAlignment = HorizontalAlignment.Left;

      // The label gets a tooltip only when a matching key with a /Tooltip suffix exists.
      if (_localization.HasKey(header + "/Tooltip"))
      {
        headerText.SetTooltip(_localization.GetText(header + "/Tooltip"));
      }

      IUITextMesh valueText = _factory.CreateTextMesh(container, value.ToString().StatsRed());
      valueText.FontType = FontType.Paragraph;
      valueText.HorizontalAlignment = HorizontalAlignment.Right;
      
      // The tooltip is set even when empty, which is the case for every entry except the team
      // lists.
      valueText.SetTooltip(tooltip);
    }

    /// <summary>
    /// Builds one TeamInfo for each player counted in the metadata. Each list keeps only the
    /// metadata entries whose Team equals that index.
    /// </summary>
    private TeamInfo[] GetTeamInfo()
    {
      MapFormat map = _facade.Serialization.GetMap();
      var playerCount = _facade.Serialization.GetMap().Metadata.GetTotalPlayerCount();
      TeamInfo[] result = new TeamInfo[playerCount];
      for (var i = 0; i < playerCount; i++)
      {
        // ForcedAi is the difficulty name when forced, and Off when not forced or when the team
        // has no entry. SingleOrDefault throws if the metadata holds more than one entry for the
        // same team.
        result[i] = new TeamInfo
        {
          ForcedAi = map.Metadata.ForcedAis.Where(x => x.Team == i).Select(x => x.IsForced ? x.Difficulty.ToString() : "Off").DefaultIfEmpty("Off").SingleOrDefault(),
          BannedResearch = map.Metadata.BannedResearch.Where(x => x.Team == i).Select(x => x.Research.ToString()).ToArray(),
          BannedSkills = map.Metadata.BannedSkills.Where(x => x.Team == i).Select(x => x.Skill.ToString()).ToArray(),
          BannedCommanders = map.Metadata.BannedCommanders.Where(x => x.Team == i).Select(x => x.Reference.Name).ToArray(),
          BannedBuildings = map.Metadata.BannedBuildings.Where(x => x.Team == i).Select(x => x.Building.ToString()).ToArray(),
          StartingBuildings = GetStartingBuildingsForTeam(i)
        };
      }

      return result;
    }

    private string[] GetStartingBuildingsForTeam(int teamId)
    {
      // Starting buildings come from placed entities, not from metadata. An entity counts only if
      // its blueprint has build sites and its town data can be created and names this team as the
      // starting team. The initial building references of all such entities are then merged into
      // one list.
      return _facade.MapEntities.All
        .Where(x =>
        {
          if (!x.Blueprint.HasComponentBlueprint<HasBuildSitesComponent>())
          {
            return false;
          }

          if (!x.TryCreateOverridableDataForComponent<AgnosticTownComponent, AgnosticTownComponentOverridableData>(_objectSerializer, out AgnosticTownComponentOverridableData agnosticTownComponentOverridableData))
          {
            return false;
          }

          return agnosticTownComponentOverridableData.StartingTeam.GetTeamId() == teamId;
        })
        .SelectMany(x =>
        {
          x.TryCreateOverridableDataForComponent<HasBuildSitesComponent, HasBuildSitesComponentOverridableData>(_objectSerializer, out HasBuildSitesComponentOverridableData overridableData);
          return overridableData.InitialBuildingReferences.Select(y => y.Building.ToString()).ToArray();
        }).ToArray();
    }

    /// <summary>
    /// Fixed hostile placements are valued by adding up all nine troop slots through the troop
    /// lookup. Random placements add the gold value and troop count stored on their random troop
    /// reference. Both kinds feed the same three totals.
    /// </summary>
    private void GetHostileData(out int totalHostiles, out int totalHostileValue, out int totalTroopCount)
    {
      IsHostileComponentOverridableData[] hostilePlacements = GetAllOverridableData<IsHostileComponent,IsHostileComponentOverridableData>();
      totalHostiles = hostilePlacements.Length;
      totalHostileValue = hostilePlacements.Sum(x => GetTroopValue(x.Troop1,x.Troop2,x.Troop3,x.Troop4,x.Troop5,x.Troop6,x.Troop7,x.Troop8,x.Troop9));
      totalTroopCount = hostilePlacements.Sum(x => CountTroops(x.Troop1,x.Troop2,x.Troop3,x.Troop4,x.Troop5,x.Troop6,x.Troop7,x.Troop8,x.Troop9));

      IsRandomHostileComponentOverridableData[] randomHostilePlacements = GetAllOverridableData<IsRandomHostileComponent,IsRandomHostileComponentOverridableData>();
      totalHostiles += randomHostilePlacements.Length;
      totalHostileValue += randomHostilePlacements.Sum(x => x.RandomTroopReference.goldValue);
      totalTroopCount += randomHostilePlacements.Sum(x => x.RandomTroopReference.troopCount);
    }

    /// <summary>
    /// Each slot adds its normalized unit cost times its size. For example, 10 units costing 30
    /// plus 5 units costing 100 give 800.
    /// </summary>
    private int GetTroopValue(params TroopReference[] troopReferences)
    {
      var result = 0;
      for (var i = 0; i < troopReferences.Length; i++)
      {
        TroopReference troop = troopReferences[i];
        IUnitDefinition troopDefinition = _troopLookup.GetDefinition(troop);
        result += troopDefinition.Cost.GetNormalizedValue() * troop.Size;
      }

      return result;
    }
    /// <summary>
    /// Counts occupied slots, not units: slot sizes of 10, 0 and 5 give 2.
    /// </summary>
    private int CountTroops(params TroopReference[] troopReferences)
    {
      return troopReferences.Count(x => x.Size > 0);
    }

    /// <summary>
    /// Tries every map entity and drops the null results. The array therefore holds one entry for
    /// each entity the component data could be created for.
    /// </summary>
    private TOverridableData[] GetAllOverridableData<TComponentBlueprint, TOverridableData>()
      where TComponentBlueprint : class, IMapEntityComponentBlueprint
      where TOverridableData : class, IMapEntityComponentOverridableData
    {
      return _facade.MapEntities.All
        .Select(x =>
        {
          x.TryCreateOverridableDataForComponent<TComponentBlueprint, TOverridableData>(_objectSerializer, out TOverridableData result);
          return result;
        })
        .Where(x => x != null)
        .ToArray();
    }

    /// <summary>
    /// Holds display-ready text. GetTeamInfo fills every array with ToArray, so none of them are
    /// null.
    /// </summary>
    private struct TeamInfo
    {
      public string ForcedAi;
      public string[] BannedResearch;
      public string[] BannedSkills;
      public string[] BannedCommanders;
      public string[] BannedBuildings;
      public string[] StartingBuildings;
    }
  }

  /// <summary>
  /// Binds the serialized settings for injection into the upload window only. It registers the
  /// window under its interfaces so that Zenject runs Initialize and Dispose. NonLazy creates the
  /// window when the container starts, even if nothing requests it.
  /// </summary>
  public class UploadToModIOWindowInstaller : MonoInstaller<UploadToModIOWindowInstaller>
  {
    [SerializeField]
    private UploadToModIOWindow.Settings _settings = new UploadToModIOWindow.Settings();

    public override void InstallBindings()
    {
      Container.BindInstance(_settings).AsSingle().WhenInjectedInto<UploadToModIOWindow>();
      Container.BindInterfacesAndSelfTo<UploadToModIOWindow>().AsSingle().NonLazy();
    }
  }

  public class UploadToModIOWindow : IInitializable, IDisposable, Fennelia.UI.Menu.IWindow
  {
    /// <summary>
    /// Scene references set in the inspector. CloseButton and MenuHandler may be left empty; the
    /// other fields are used without null checks.
    /// </summary>
    [Serializable]
    public class Settings
    {
      public UITransform Container;
      public UIButton CloseButton;
      public UIButton OpenInExplorerButton;
      public UITextMesh PathText;
      public UIButton GotoModIOButton;
      public global::MapEditorMenuHandler MenuHandler;
    }
    
    private Settings _settings;
    private IInputManager _inputManager;
    private readonly Fennelia.GameConfig.IGameConfig _gameConfig;

    /// <summary>
    /// The Levels/Adventure folder under Unity's persistent data path. It is shown in PathText and
    /// opened by the explorer button.
    /// </summary>
    private static string LevelsPath => System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "Levels", "Adventure");

    public UploadToModIOWindow(Settings settings, IInputManager inputManager, Fennelia.GameConfig.IGameConfig gameConfig)
    {
      _settings = settings;
      _inputManager = inputManager;
      _gameConfig = gameConfig;
    }

    public void Initialize()
    {
      _settings.Container.FillParent();

      _settings.OpenInExplorerButton.OnClicked += HandleOpenInExplorerButtonClicked;
      _settings.GotoModIOButton.OnClicked += HandleGotoModIOButton;
      // The explorer button is shown only in Windows editor and player builds, because it passes
      // the folder path to Process.Start.
      _settings.OpenInExplorerButton.Active = UnityEngine.Application.platform == RuntimePlatform.WindowsEditor || UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer;
      _settings.PathText.Text = LevelsPath;

      if (_settings.CloseButton != null)
      {
        _settings.CloseButton.OnClicked += Close;
      }

      // When a menu handler is assigned, its OnOpen event opens this window.
      if (_settings.MenuHandler != null)
      {
        _settings.MenuHandler.OnOpen += Open;
      }
    }

    private void HandleGotoModIOButton()
    {
      // The URL is read from the game config. An unset key gives an empty string.
      UnityEngine.Application.OpenURL(_gameConfig.GetValue("mapEditor.modIO-URL", string.Empty));
    }

    private void HandleOpenInExplorerButtonClicked()
    {
      System.Diagnostics.Process.Start(LevelsPath);
    }

    public Action OnClosed { get; set; }
    public bool ShowFromStart => false;
    public Fennelia.UI.Menu.WindowType Type => Fennelia.UI.Menu.WindowType.Modal;
    public bool IsOpen => _settings.Container.Active;

    public void Open()
    {
      // Maps the exit-menu action at window input level to Close while the window is open.
      _inputManager.AddInputCallback(InputLevel.Window, InputActions.UI.ExitMenu, Close);
      _settings.Container.Active = true;
    }

    public void Close()
    {
      // Unregisters this window from the input manager before hiding it, which pairs with the
      // callback added in Open.
      _inputManager.Unregister(this);
      _settings.Container.Active = false;
      OnClosed?.Invoke();
    }

    /// <summary>
    /// Mirrors Initialize, with the same null checks for the optional references.
    /// </summary>
    public void Dispose()
    {
      _settings.OpenInExplorerButton.OnClicked -= HandleOpenInExplorerButtonClicked;
      _settings.GotoModIOButton.OnClicked -= HandleGotoModIOButton;
      if (_settings.CloseButton != null)
      {
        _settings.CloseButton.OnClicked -= Close;
      }

      if (_settings.MenuHandler != null)
      {
        _settings.MenuHandler.OnOpen -= Open;
      }
    }
  }
}
