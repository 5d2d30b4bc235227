/*
 * Drives one player row of the level editor's quick-play settings, reading and editing the entry
 * of QuickPlaySettings.Players picked by the index given to Setup. Clicks open pickers: an input
 * prompt for the name, the IconDropdown for color, faction, wielder, partnership and AI mode, and
 * a multi-selection popup for cheats. Each dropdown is given the row's team index and current
 * value, while the name prompt writes the new name straight into the player entry. Refresh
 * re-reads that entry and repaints every field, and it locks a field when the map metadata forces
 * a value for this team. Setup must run before any click or Refresh, since they all read the
 * fields it sets.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Client.Menu;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Client.MapEntities;
using SongsOfConquest.Client.Adventure.Menu.Lobby;
using SongsOfConquest.Client.Adventure.UI;

namespace SongsOfConquest.LevelEditor
{
    /// <summary>
    /// Expects TeamColorController and FactionUIController on the same GameObject, because
    /// RefreshColor and RefreshFaction fetch them with GetComponent on every refresh.
    /// </summary>
    public class PlayerToolSettingsEntry : MonoBehaviour
    {
        [Header("Id")]
        [SerializeField] private UITextMesh _txtId = null;

        [Header("Name")]
        [SerializeField] private UIButton _btnName = null;
        [SerializeField] private UITextMesh _txtName = null;
        [SerializeField] private UIImage _nameLock = null;

        [Header("Color")]
        [SerializeField] private UIButton _btnColor = null;
        [SerializeField] private UIImage _colorLock = null;

        [Header("Faction")]
        [SerializeField] private UIButton _btnFaction = null;
        [SerializeField] private Sprite _factionSprite = null;
        [SerializeField] private Sprite _randomFactionSprite = null;
        [SerializeField] private UIImage _factionLock = null;

        [Header("Wielder")]
        [SerializeField] private UIButton _btnStartingWielder = null;
        [SerializeField] private UITransform _wielderImageContainer = null;
        [SerializeField] private UIImage _wielderImage = null;
        [SerializeField] private UIImage _randomWielderImage = null;
        [SerializeField] private UIImage _startingWielderLock = null;

        [Header("Partnership")]
        [SerializeField] private UIButton _btnPartnership = null;
        [SerializeField] private UITextMesh _partnershipText = null;

        [Header("Ai Mode")]
        [SerializeField] private UIButton _btnAiMode = null;
        [SerializeField] private UIImage _aiModeImage = null;
        [SerializeField] private Sprite _aiModeOffSprite = null;
        [SerializeField] private Sprite _aiModeSimpleSprite = null;
        [FormerlySerializedAs("_aiModeEasySprite")] [SerializeField] private Sprite _aiModeFairSprite = null;
        [SerializeField] private Sprite _aiModeRiskySprite = null;
        /// <summary>
        /// FormerlySerializedAs makes Unity load data saved under the older field name, and the old
        /// and new tier names differ: _aiModeWorthySprite takes what was stored as
        /// _aiModeChallengingSprite, and so on down to _aiModeDeadlySprite from
        /// _aiModeFutileSprite.
        /// </summary>
        [FormerlySerializedAs("_aiModeChallengingSprite")] [SerializeField] private Sprite _aiModeWorthySprite = null;
        [FormerlySerializedAs("_aiModeOverwhelmingSprite")] [SerializeField] private Sprite _aiModeChallengingSprite = null;
        [FormerlySerializedAs("_aiModeDeadlySprite")] [SerializeField] private Sprite _aiModeOverwhelmingSprite = null;
        [FormerlySerializedAs("_aiModeFutileSprite")] [SerializeField] private Sprite _aiModeDeadlySprite = null;
        [SerializeField] private UIImage _aiModeLock = null;

        [Header("Cheats")]
        [SerializeField] private UIButton _btnCheats;
        [SerializeField] private Sprite _cheatsOffSprite;
        [SerializeField] private Sprite _cheatsOnSprite;

        /// <summary>
        /// Filled by Zenject injection; the null initialisers only quiet unassigned-field warnings.
        /// </summary>
        [Inject] private ILocalizationHandler _localization = null;
        [Inject] private IMenuSystem _menuSystem = null;
        [Inject] private ITeamColorManifest _teamColorManifest = null;
        [Inject] private IFactionLookup _factionLookup = null;
        [Inject] private IWielderLookup _wielderLookup = null;
        [Inject] private ILevelEditorFacade _levelEditorFacade = null;

        /// <summary>
        /// Index into _settings.Players, also matched against the Team field of the map's
        /// forced-value lists.
        /// </summary>
        private int _teamId;
        private MapFormat _map;
        private QuickPlaySettings _settings;
        private IconDropdown _iconDropdown;
        private IUIMultiSelectionPopup _multiSelectionPopup;

        /// <summary>
        /// Playable faction ids as ints, cached once in Awake and copied by HandleFactionClicked
        /// before it adds the random option.
        /// </summary>
        private int[] _availableFactions;

        private void Awake()
        {
            _availableFactions = _factionLookup
                .GetPlayableFactions()
                .Select(ft => (int)ft)
                .ToArray();
        }

        /// <summary>
        /// Handlers are added on enable and removed in OnDisable, so a disabled row ignores clicks
        /// and re-enabling never subscribes twice.
        /// </summary>
        private void OnEnable()
        {
            _btnName.OnClicked += HandleNameClicked;
            _btnColor.OnClicked += HandleColorClicked;
            _btnFaction.OnClicked += HandleFactionClicked;
            _btnStartingWielder.OnClicked += HandleStartingWielderClicked;
            _btnPartnership.OnClicked += HandlePartnershipClicked;
            _btnAiMode.OnClicked += HandleAiModeClicked;
            _btnCheats.OnClicked += HandleCheatsClicked;
        }

        private void OnDisable()
        {
            _btnName.OnClicked -= HandleNameClicked;
            _btnColor.OnClicked -= HandleColorClicked;
            _btnFaction.OnClicked -= HandleFactionClicked;
            _btnStartingWielder.OnClicked -= HandleStartingWielderClicked;
            _btnPartnership.OnClicked -= HandlePartnershipClicked;
            _btnAiMode.OnClicked -= HandleAiModeClicked;
            _btnCheats.OnClicked -= HandleCheatsClicked;
        }

        private void OnDestroy()
        {
            // Setup may never have run, so the popup can still be null here; unsubscribing stops
            // the popup from calling Refresh on a destroyed row.
            if (_multiSelectionPopup != null)
            {
                _multiSelectionPopup.OnClosed -= Refresh;
            }
        }

        /// <summary>
        /// Expects a valid index into settings.Players, because every handler and Refresh index
        /// with it directly. Each call moves the row's Refresh handler to the given popup's OnClosed,
        /// so calling Setup again on the same row still makes it refresh once per close.
        /// </summary>
        public void Setup(int index, MapFormat map, QuickPlaySettings settings, IconDropdown iconDropdown, IUIMultiSelectionPopup multiSelectionPopup)
        {
            _teamId = index;
            _map = map;
            _settings = settings;
            _iconDropdown = iconDropdown;
            if (_multiSelectionPopup != null)
            {
                _multiSelectionPopup.OnClosed -= Refresh;
            }
            _multiSelectionPopup = multiSelectionPopup;
            _multiSelectionPopup.OnClosed += Refresh;
            
            // Paints the row at once so it matches the settings before any popup closes.
            Refresh();
        }

        public void Refresh()
        {
            // Each Refresh step reads only its own field of this entry, so their order does not
            // matter.
            QuickPlaySettings.Player team = _settings.Players[_teamId];
            RefreshTeamId(team.TeamId);
            RefreshName(team.Name);
            RefreshColor(team.Color);
            RefreshFaction(team.FactionIndex);
            RefreshStartingWielder(team.StartingWielder);
            RefreshPartnerShip(team.PartnershipIndex);
            RefreshAiMode(team.AiMode);
            RefreshCheats(team.Cheats);
        }

        /* id */
        private void RefreshTeamId(int teamId)
        {
            // Team ids are zero-based and shown one-based, e.g. 0 is displayed as "1".
            _txtId.Text = $"{teamId + 1}";
        }

        /* name */
        private void HandleNameClicked()
        {
            // The current name is passed as the last argument, and the callback runs once the
            // prompt returns a response.
            _menuSystem.AskForInput(
                _localization.GetText("Lobby/LobbyPlayerMenu/SetName"),
                string.Empty,
                _localization.GetText("Common/Confirm"),
                _localization.GetText("Common/Cancel"),
                 _settings.Players[_teamId].Name)
                .Wait((response) =>
                {
                    // A cancelled or failed prompt leaves the stored name unchanged.
                    if (!response.Success)
                    {
                        return;
                    }
                    // Slashes become spaces before storing, e.g. "North/East" is saved as "North
                    // East".
                    response.Message = response.Message.Replace("/", " ");
                    _settings.Players[_teamId].Name = response.Message;
                    Refresh();
                });
        }
        
        private void RefreshName(string playerName)
        {
            // The name is looked up as a localization key with itself as the fallback text.
            _txtName.Text = _localization.TryGetText(playerName, playerName);
            // Locked when any forced-name entry targets this team; the stored name is still shown.
            bool locked = _map.Metadata.ForcedNames.Any(x => x.Team == _teamId);
            _btnName.Interactable = !locked;
            _nameLock.Active = locked;
        }

        /* color */
        private void HandleColorClicked()
        {
            // Player count comes from the editor's current map through the facade, not from the
            // _map passed to Setup.
            int playerCount = _levelEditorFacade.Serialization.GetMap().Metadata.GetTotalPlayerCount();
            int[] ownedColors = _teamColorManifest.GetOwnedTeamColors();

            // Only the first playerCount user colors are passed; e.g. with 4 players, colors
            // beyond the fourth are left out.
            _iconDropdown.SetupAsColor(_btnColor.transform.position, _teamId, ownedColors, _settings.GetAllUserColors().Take(playerCount).ToList(), _settings.Players[_teamId].Color);
        }

        private void RefreshColor(int teamColorIndex)
        {
            // SingleOrDefault yields null when no entry targets this team and throws if more than
            // one does.
            var forcedColor = _map.Metadata.ForcedTeamColors.SingleOrDefault(x => x.Team == _teamId);
            bool isForced = forcedColor != null;
            
            _btnColor.Interactable = !isForced;
            _colorLock.Active = isForced;
            // A forced color replaces the player's color only in the display; the settings entry
            // is not changed here.
            GetComponent<TeamColorController>().Color = isForced ? forcedColor.Color.GetTeamColorIndex() : teamColorIndex;
        }

        /* faction */
        private void HandleFactionClicked()
        {
            var availableColor = _availableFactions.ToList();
            // availableColor holds faction ids; 99 is put first, and RefreshFaction treats 99 as
            // the random faction.
            availableColor.Insert(0, 99);
            
            _iconDropdown.SetupAsFaction(_btnFaction.transform.position, _teamId, availableColor, _settings.Players[_teamId].FactionIndex);
        }

        private void RefreshFaction(int factionIndex)
        {
            // GetFaction is called even for 99, but its NameKey is only read when the faction is
            // not random.
            bool isRandomFaction = factionIndex == 99;
            IFactionDefinition factionDefinition = _factionLookup.GetFaction(factionIndex);
            _btnFaction.SetDetails(new PlainTextDetails
            {
                TitleKey = "Adventure/TeamQueueHUD/Faction",
                TextKey = isRandomFaction ? "Factions/Random/Name" : factionDefinition.NameKey,
            });
            _btnFaction.Sprite = isRandomFaction ? _randomFactionSprite : _factionSprite;
            _btnFaction.SetNativeSize();
            
            // The raw index, including 99, is handed to the FactionUIController.
            GetComponent<FactionUIController>().SetFaction(factionIndex);

            bool isLocked = _map.Metadata.ForcedFactions.Any(x => x.Team == _teamId);

            _btnFaction.Interactable = !isLocked;
            _factionLock.Active = isLocked;
        }

        /* Wielder */
        private void HandleStartingWielderClicked()
        {
            QuickPlaySettings.Player team = _settings.Players[_teamId];

            // Candidates are the wielders of the player's current faction, sorted by Class and
            // then UniqueName, so changing faction changes this list.
            var availableWielders = _wielderLookup.GetByFaction(team.FactionIndex)
                .OrderBy(x => x.Class)
                .ThenBy(x => x.UniqueName)
                .Select(x => x.GetReference())
                .ToList();

            // The random option is always the first entry.
            availableWielders.Insert(0, CommanderReference.Random);
            
            _iconDropdown.SetupAsWielder(_btnStartingWielder.transform.position, _teamId, availableWielders, team.StartingWielder);
        }

        private void RefreshStartingWielder(CommanderReference startingWielder)
        {
            // A random wielder shows the random image and hides the portrait container; otherwise
            // the reverse.
            bool randomStartingWielder = startingWielder == CommanderReference.Random;
            string nameKey = "Factions/Random/Name";

            _randomWielderImage.Active = randomStartingWielder;
            _wielderImageContainer.Active = !randomStartingWielder;

            if (!randomStartingWielder)
            {
                var def = _wielderLookup.Get(startingWielder);
                nameKey = def.NameKey;
                // The portrait loads asynchronously and is assigned when the load completes; the
                // pivot setup below runs without waiting.
                def.LoadPortrait(CommanderPortraitType.CAMPAIGN).Wait((s) => _wielderImage.Sprite = s);
                CommanderHUDPortrait.SetupSmallPortrait(_wielderImage.GetImage(), def.PortraitPivotOffset);
            }

            _btnStartingWielder.SetDetails(new PlainTextDetails
            {
                TitleKey = "Lobby/LobbyPlayerMenu/SetStartingWielder",
                TextKey = nameKey,
            });
            
            // The lock here depends on whether the metadata names a non-random starting wielder
            // for this team, not on a forced list as with the other fields.
            bool isLocked = _map.Metadata.GetStartingWielder(_teamId) != CommanderReference.Random;
            _btnStartingWielder.Interactable = !isLocked;
            _startingWielderLock.Active = isLocked;
        }
        
        /* Partnership */
        private void HandlePartnershipClicked()
        {
            // As with colors, the count comes from the editor's current map.
            int playerCount = _levelEditorFacade.Serialization.GetMap().Metadata.GetTotalPlayerCount();
            
            _iconDropdown.SetupAsPartnership(_btnPartnership.transform.position, playerCount, _settings.Players[_teamId].PartnershipIndex, _teamId);
        }

        private void RefreshPartnerShip(int partnershipIndex)
        {
            // Partnership indices are zero-based and shown one-based, e.g. 2 is displayed as "3".
            _partnershipText.Text = $"{partnershipIndex + 1}";
        }
        
        /* Ai Mode */
        private void HandleAiModeClicked()
        {
            _iconDropdown.SetupAsQuickPlayAiMode(_btnAiMode.transform.position, _teamId, _settings.Players[_teamId].AiMode);
        }
        
        private void RefreshAiMode(QuickPlaySettings.AiMode aiMode)
        {
            // Off and SimpleAI have their own sprites; Custom and any value not listed below keep
            // whatever sprite is already shown.
            switch (aiMode)
            {
                case QuickPlaySettings.AiMode.Off:
                    _aiModeImage.Sprite = _aiModeOffSprite;
                    break;

                case QuickPlaySettings.AiMode.SimpleAI:
                    _aiModeImage.Sprite = _aiModeSimpleSprite;
                    break;

                case QuickPlaySettings.AiMode.Custom:
                    break;

                default:
                    _aiModeImage.Sprite = aiMode switch
                    {
                        QuickPlaySettings.AiMode.Fair => _aiModeFairSprite,
                        QuickPlaySettings.AiMode.Risky => _aiModeRiskySprite,
                        QuickPlaySettings.AiMode.Worthy => _aiModeWorthySprite,
                        QuickPlaySettings.AiMode.Challenging => _aiModeChallengingSprite,
                        QuickPlaySettings.AiMode.Overwhelming => _aiModeOverwhelmingSprite,
                        QuickPlaySettings.AiMode.Deadly => _aiModeDeadlySprite,
                        
                        _ => _aiModeImage.Sprite,
                    };
                    break;
            }

            // Locked when any forced-AI entry targets this team.
            bool isLocked = _map.Metadata.ForcedAis.Any(x => x.Team == _teamId);
            
            _btnAiMode.Interactable = !isLocked;
            _aiModeLock.Active = isLocked;
        }

        private void HandleCheatsClicked()
        {
            // Shows the popup at the cheats button. Clear removes entries added for any earlier
            // row before this row's two toggles are added.
            _multiSelectionPopup.Active = true;
            _multiSelectionPopup.Position = _btnCheats.transform.position;

            QuickPlaySettings.Cheats areCheats = _settings.Players[_teamId].Cheats;

            _multiSelectionPopup.Clear();
            // Each toggle's callback assigns into areCheats, the value read from this player's
            // entry. The row repaints through the OnClosed subscription made in Setup.
            _multiSelectionPopup.Add(_localization.GetText("Lobby/Cheats/TonsOfCash"), string.Empty, areCheats.TonsOfCash, true, (x) => areCheats.TonsOfCash = x);
            _multiSelectionPopup.Add(_localization.GetText("Lobby/Cheats/DoomStack"), string.Empty, areCheats.DoomStack, true, (x) => areCheats.DoomStack = x);
        }

        private void RefreshCheats(QuickPlaySettings.Cheats cheats)
        {
            // The on sprite is used whenever cheats.Any() returns true, and the off sprite
            // otherwise.
            _btnCheats.Sprite = cheats.Any() ? _cheatsOnSprite : _cheatsOffSprite;
        }
    }
}
