/*
 * Keeps an editable copy of quick-play settings for the map open in the level editor, and starts a
 * local quick-play game from it. GetStoredSettings returns the settings object held in the map
 * metadata, creating it if needed, after writing the map's forced names, colors, factions,
 * wielders, AI modes and partnerships over it. ClearSettings copies that object into the local
 * copy, and StoreSettings copies the local copy back into it. The local copy is reset on
 * construction, on Initialize and on every map load. InstantPlay binds the stored settings and a
 * cheat post-processor into an async scene load.
 */
using System;
using System.Linq;
using Cysharp.Threading.Tasks;
using Fennelia.Networking;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Adventure;
using SongsOfConquest.Common.Economy;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Gamestate.Unit;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Client.Menu;
using SongsOfConquest.Server.Adventure.Map.Provider;
using UnityEngine;
using Zenject;
using Bitwave.Platform;
using Fennelia.Utilities;
using SongsOfConquest.Client.Adventure.AsyncOperations;
using SongsOfConquest.Client.Adventure.AsyncOperations.Utils;

namespace SongsOfConquest.LevelEditor
{
  public class PlayTool : IPlayTool, IInitializable, IDisposable
  {
    private readonly IMenuSystem _menuSystem;
    private readonly ILevelEditorFacade _levelEditorFacade;
    private readonly ILocalLevelSerializer _localSerializer;
    private readonly IFactionLookup _factionLookup;
    private readonly IFileSystemManager _fileSystemManager;
    /// <summary>
    /// GetSettings hands out this same instance, so UI edits change it in place and only reach the
    /// map when StoreSettings runs.
    /// </summary>
    private QuickPlaySettings _localSettings;

    public PlayTool(IMenuSystem menuSystem, ILevelEditorFacade levelEditorFacade, ILocalLevelSerializer localSerializer, IFactionLookup factionLookup, IFileSystemManager fileSystemManager)
    {
      _menuSystem = menuSystem;
      _levelEditorFacade = levelEditorFacade;
      _localSerializer = localSerializer;
      _factionLookup = factionLookup;
      _fileSystemManager = fileSystemManager;

      // The object must exist before ClearSettings, because CopyFrom writes into it.
      _localSettings = new QuickPlaySettings();
      ClearSettings();
    }

    public void Initialize()
    {
      // Any map load throws away unsaved edits, because the handler calls ClearSettings.
      _levelEditorFacade.Serialization.OnMapLoaded += HandleMapLoaded;
      ClearSettings();
    }

    public void Dispose()
    {
      _levelEditorFacade.Serialization.OnMapLoaded -= HandleMapLoaded;
    }

    private void HandleMapLoaded(MapSerializationPayload payload)
    {
      ClearSettings();
    }

    public QuickPlaySettings GetSettings()
    {
      return _localSettings;
    }

    private QuickPlaySettings GetStoredSettings()
    {
      MapFormat map = _levelEditorFacade.Serialization.GetMap();
      // The null-coalescing assignment stores the new object in the map metadata, so later calls
      // return and change that same instance.
      QuickPlaySettings settings = map.Metadata.QuickPlaySettings ?? (map.Metadata.QuickPlaySettings = new QuickPlaySettings());

      // Checking names
      foreach (MapFormat.AdventureMapMetadata.ForcedName forcedName in map.Metadata.ForcedNames)
      {
        // Forced values overwrite whatever was saved, and they do so again on every call.
        settings.GetPlayer(forcedName.Team).Name = forcedName.Name;
      }

      // Checking colors
      foreach (MapFormat.AdventureMapMetadata.ForcedTeamColor forcedTeamColor in map.Metadata.ForcedTeamColors)
      {
        settings.GetPlayer(forcedTeamColor.Team).Color = forcedTeamColor.Color.GetTeamColorIndex();
      }

      // Checking factions
      foreach (MapFormat.AdventureMapMetadata.ForcedFaction forcedFaction in map.Metadata.ForcedFactions)
      {
        settings.GetPlayer(forcedFaction.Team).FactionIndex = forcedFaction.Faction.FactionIndex;
      }

      foreach (QuickPlaySettings.Player player in settings.Players)
      {
        CommanderReference commanderReference = map.Metadata.GetStartingWielder(player.TeamId);
        // A Random wielder in the metadata leaves the player's saved wielder as it is.
        if (commanderReference != CommanderReference.Random)
        {
          player.StartingWielder = commanderReference;
        }
      }

      foreach (MapFormat.AdventureMapMetadata.ForcedAi forcedAi in map.Metadata.ForcedAis)
      {
        if (forcedAi.IsForced)
        {
          QuickPlaySettings.Player player = settings.GetPlayer(forcedAi.Team);
          // The difficulty is cast straight to the enum, so a value with no matching AiMode member
          // falls back to Off, which is the human-player setting.
          player.AiMode = (QuickPlaySettings.AiMode)forcedAi.Difficulty;

          if (!Enum.IsDefined(typeof(QuickPlaySettings.AiMode), player.AiMode))
            player.AiMode = QuickPlaySettings.AiMode.Off;
        }
      }

      foreach (MapFormat.AdventureMapMetadata.ForcedPartnership forcedPartnership in map.Metadata.ForcedPartnerships)
      {
        // Undefined is skipped so that it doesn't overwrite a saved partnership.
        if (forcedPartnership.Partnership != ForcedPartnershipSetting.Undefined)
        {
          settings.GetPlayer(forcedPartnership.Team).PartnershipIndex = (int)forcedPartnership.Partnership;
        }
      }

      return settings;
    }

    public void ClearSettings()
    {
      // Discards local edits by reloading them from the map-owned object.
      _localSettings.CopyFrom(GetStoredSettings());
    }

    public void StoreSettings()
    {
      // Writes local edits into the map metadata, and forced values are applied again just before
      // the copy.
      GetStoredSettings().CopyFrom(_localSettings);
    }

    public void InstantPlay()
    {
      // The caller doesn't wait, so InstantPlay returns before the path is resolved or the scene
      // load starts.
      InstantPlayTask().Forget();
    }

    private async UniTask InstantPlayTask()
    {
      LevelType currentLevelType = _levelEditorFacade.Serialization.CurrentLevelType;

      MapProviderType type = _levelEditorFacade.Serialization.IsCurrentLevelInternal
        ? MapProviderType.Internal
        : MapProviderType.Local;

      string path = _levelEditorFacade.Serialization.GetMap().Metadata.PathName;

      if (type == MapProviderType.Local)
      {
        // Only local maps need this step: the serializer builds a file path from the level type
        // and path name, and the file system manager resolves it before the scene is set up.
        path = await _fileSystemManager.ResolvePath(_localSerializer.GetFilePath(currentLevelType, path));
      }

      var providerData = new MapProviderData
      {
        path = path,
        type = type,
        levelType = currentLevelType
      };

      // Cheats are read from the editor's local copy, while the scene below gets the map-owned
      // stored settings.
      var postProcessor = new PlayToolAdventureGamePostProcessor(_factionLookup, _localSettings);

      // The changes below are made on the map-owned object itself, so they remain in the map
      // metadata after play starts.
      QuickPlaySettings theStoredSettings = GetStoredSettings();

      int activePlayersCount = _levelEditorFacade.Serialization.GetMap().Metadata.GetTotalPlayerCount();
      // Slots past the map's player count are set to Off; with 3 players, indexes 3 and up are
      // changed.
      for (int i = 0; i < theStoredSettings.Players.Length; i++)
      {
        if (i >= activePlayersCount)
        {
          theStoredSettings.Players[i].AiMode = QuickPlaySettings.AiMode.Off;
        }
      }

      //If no active team is a human player, the first team is forced to be one.
      if (theStoredSettings.Players
            .Where(x => x.TeamId < _levelEditorFacade.Serialization.GetMap().Metadata.GetTotalPlayerCount())
            .All(x => x.AiMode != QuickPlaySettings.AiMode.Off))
      {
        // The filter keys on TeamId, not on array index. If no player passes it, All returns true
        // on the empty sequence, so the first player is still made human.
        Debug.LogError("All teams are set as AI. This will cause problems. Setting the first team as a human player by FORCE!");
        // FirstOrDefault gives null when Players is empty, and the null check guards against that.
        QuickPlaySettings.Player firstPlayer = theStoredSettings.Players.FirstOrDefault();
        if (firstPlayer != null)
        {
          firstPlayer.AiMode = QuickPlaySettings.AiMode.Off;
        }
      }

      // The lambda binds into a Zenject container. AOLocalQuickPlay is bound once, together with
      // its interfaces, and it receives the settings, provider data, start info and post-processor
      // from that container.
      _menuSystem.SceneLoader.StartAsyncOperation(x =>
      {
        x.BindInstance(theStoredSettings);
        x.BindInstance(providerData);
        x.BindInstance(new LevelStartInfo
        {
          Mode = AdventureGameMode.Local_QuickPlay,
          AppVersion = Application.version,
          MapProviderData = providerData
        });
        x.Bind<IAdventureGamePostProcessor>().FromInstance(postProcessor).AsSingle();
        x.BindInterfacesAndSelfTo<AOLocalQuickPlay>().AsSingle();
      }, true);
    }
  }

  /// <summary>
  /// Gives the game cheat bonuses per player. It runs over every entry in the settings it is given,
  /// including teams beyond the map's player count.
  /// </summary>
  public class PlayToolAdventureGamePostProcessor : IAdventureGamePostProcessor
  {
    private readonly IFactionLookup _factionLookup;
    private readonly QuickPlaySettings _quickPlaySettings;

    public PlayToolAdventureGamePostProcessor(IFactionLookup factionLookup, QuickPlaySettings quickPlaySettings)
    {
      _factionLookup = factionLookup;
      _quickPlaySettings = quickPlaySettings;
    }

    public void Process(IGame game)
    {
      foreach (QuickPlaySettings.Player player in _quickPlaySettings.Players)
      {
        if (player.Cheats.TonsOfCash)
        {
          ApplyTonsOfCash(game, player.TeamId);
        }

        if (player.Cheats.DoomStack)
        {
          ApplyDoomStack(game, player.TeamId);
        }
      }
    }

    private void ApplyTonsOfCash(IGame game, int teamId)
    {
      void AddResources(ResourceType type, int amount)
      {
        // Each grant goes through the server command pipeline with Reward as its origin, instead
        // of changing state directly.
        game.server.Commands.ProcessServerRequest(new AddResourceCommand.Request(teamId, type, amount, ResourceOrigin.Reward));
      }

      AddResources(ResourceType.Gold, 99500);
      AddResources(ResourceType.Metal, 995);
      AddResources(ResourceType.Gas, 995);
      AddResources(ResourceType.Diamond, 500);
      AddResources(ResourceType.Water, 500);
      AddResources(ResourceType.Bauxite, 500);
    }

    private void ApplyDoomStack(IGame game, int teamId)
    {
      // ToArray takes snapshots before any troops are added, so the resize loop at the end only
      // touches troops that already existed.
      ICommanderState[] commanders = game.server.Context.GetInstance<ICommanderProvider>().Commanders.Where(x => x.TeamId == teamId).ToArray();
      ITroopState[] troops = game.server.Context.GetInstance<ITroopProvider>().Troops.Where(x => x.TeamId == teamId).ToArray();

      foreach (ICommanderState commander in commanders)
      {
        // Overwrite sets fixed values in place of the commander's current stats.
        commander.Stats.Command.Overwrite(9);
        commander.Stats.Defense.Overwrite(50);
        commander.Stats.Offense.Overwrite(55);
        commander.Stats.Movement.Overwrite(20);
        commander.Stats.SpellDamagePowerPercent.Overwrite(100);
        commander.Stats.PillageBonusPercent.Overwrite(300);
        commander.Stats.ViewRadius.Overwrite(25f);

        commander.Stats.Essences.Arcana.Overwrite(10);
        commander.Stats.Essences.Chaos.Overwrite(10);
        commander.Stats.Essences.Creation.Overwrite(10);
        commander.Stats.Essences.Destruction.Overwrite(10);
        commander.Stats.Essences.Order.Overwrite(10);

        // Counts the troops this commander already leads, so the loop fills only the remaining
        // slots up to 9. With 4 troops, it adds troops for i = 4 through 8.
        int troopCount = troops.Count(x => x.ParentId == commander.Id);
        var factionUnits = _factionLookup.GetAllUnits(commander.DefinitionFactionIndex);
        
        //Grab whatever unit, it's a cheat by dev, it doesn't matter.
        for (int i = troopCount; i < 9; i++)
        {
          // When GetRandom returns false, that slot gets no troop.
          if (factionUnits.GetRandom(out IUnitDefinition randomUnit))
          {
            game.server.Commands.ProcessServerRequest(new AddTroopCommand.Request(commander,
              randomUnit.FactionIndex,
              randomUnit.UnitIndex,
              randomUnit.Stats.MaxTroopSize.GetValue(),
              TroopUpgradeType.Technology,
              i));
          }
        }
      }

      foreach (ITroopState troop in troops)
      {
        IUnitDefinition unit = _factionLookup.GetUnit(troop.Reference);
        // Existing troops are raised to their unit's maximum size, which matches the size used for
        // newly added troops.
        troop.Stats.Size = unit.Stats.MaxTroopSize.GetValue();
      }
    }
  }
}
