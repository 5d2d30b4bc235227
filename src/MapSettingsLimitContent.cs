/*
 * Edits per-team limitations for eight player slots on the map settings tool: commander level,
 * count and revive limits, plus forced faction, team color, name, AI and partnership. Initialize
 * fetches eight dictionaries keyed by team index from the tool. Draw then creates one
 * TeamLimitationWrapper per slot and hands each the same dictionary instances. Every control
 * handler in a wrapper writes directly into those shared dictionaries, and ApplyChanges passes
 * them back to the tool. Because the state lives in the dictionaries and not in the wrappers, a
 * redraw builds fresh wrappers without losing edits, but Initialize must run before Draw.
 */
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Client;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Ai;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Localization;
using static SongsOfConquest.Common.Map.MapFormat;

using AiDifficulty = SongsOfConquest.Common.Ai.AiDifficulty;

namespace SongsOfConquest.LevelEditor
{
    public class MapSettingsLimitContent : IMapSettingsToolUIContent
    {
        private readonly ILocalizationHandler _localizationHandler;
        private readonly IClientSettings _clientSettings;
        private readonly IFactionLookup _factionLookup;

        /// <summary>
        /// Keyed by zero-based team index. Draw reads these with the indexer, so each must hold
        /// entries for teams 0 through 7.
        /// </summary>
        private Dictionary<int, int> _commanderLevelLimits;
        private Dictionary<int, int> _commanderCountLimits;
        private Dictionary<int, int> _commanderReviveLimits;

        /// <summary>
        /// Forced settings are optional per team. A missing key means nothing is forced, and Draw
        /// shows a default value in its place.
        /// </summary>
        private Dictionary<int, FactionReference> _forcedFactions;
        private Dictionary<int, TeamColor> _forcedTeamColors;
        private Dictionary<int, string> _forcedNames;
        /// <summary>
        /// Mode and difficulty edits change the stored ForcedAi object in place, while the AI
        /// toggle replaces the object.
        /// </summary>
        private Dictionary<int, AdventureMapMetadata.ForcedAi> _forcedAis;
        private Dictionary<int, ForcedPartnershipSetting> _forcedPartnerships;

        private IMapSettingsTool _tool;

        public MapSettingsLimitContent(IMapSettingsTool tool, ILocalizationHandler localizationHandler, IClientSettings clientSettings, IFactionLookup factionLookup)
        {
            _tool = tool;
            _localizationHandler = localizationHandler;
            _clientSettings = clientSettings;
            _factionLookup = factionLookup;
        }

        public string NameKey { get; } = "Limitations";
        public bool IsVisible { get; } = true;

        /// <summary>
        /// Reloads every dictionary reference from the tool. Wrappers built by an earlier Draw
        /// still point at the previous references, so Draw must follow for the controls to share
        /// the dictionaries loaded here.
        /// </summary>
        public void Initialize()
        {
            _commanderLevelLimits = _tool.GetCommanderLevelLimitPerTeam();
            _commanderCountLimits = _tool.GetCommanderCountLimitPerTeam();
            _commanderReviveLimits = _tool.GetCommanderReviveLimitPerTeam();
            _forcedFactions = _tool.GetForcedFactionPerTeam();
            _forcedTeamColors = _tool.GetForcedColorsPerTeam();
            _forcedNames = _tool.GetForcedNamesPerTeam();
            _forcedAis = _tool.GetForcedAisPerTeam();
            _forcedPartnerships = _tool.GetForcedPartnershipsPerTeam();
        }

        public void Draw(MapSettingsToolUI mapSettingsMenu)
        {
            // Rows are drawn for eight slots, whatever the dictionaries hold.
            const int maxPlayers = 8;

            for (var i = 0; i < maxPlayers; i++)
            {
                // Headings are one-based while team ids are zero-based: i = 0 shows the Player1
                // heading and uses the Team0 keys and dictionary entries.
                mapSettingsMenu.AddText(_localizationHandler.GetText($"LevelEditor/StartingTeam/Player{i + 1}"))
                               .HorizontalAlignment = HorizontalAlignment.Center;

                // The dictionaries are passed by reference, not copied, so this wrapper's handlers
                // edit the same state that ApplyChanges later sends.
                var teamLimitationWrapper = new TeamLimitationWrapper(
                    _forcedFactions, _forcedTeamColors,
                    _forcedNames, _forcedAis, _forcedPartnerships,
                    _commanderLevelLimits, _commanderCountLimits, _commanderReviveLimits,
                    i, _clientSettings, _factionLookup);

                teamLimitationWrapper.Draw(mapSettingsMenu);

                // Dividers go only between rows, so eight rows get seven dividers.
                if (i < maxPlayers - 1)
                {
                    mapSettingsMenu.AddDivider();
                }
            }
        }

        public void Clear()
        {
        }

        public void ApplyChanges()
        {
            _tool.SetCommanderLevelLimitPerTeam(_commanderLevelLimits);
            _tool.SetCommanderCountLimitPerTeam(_commanderCountLimits);
            _tool.SetCommanderReviveLimitPerTeam(_commanderReviveLimits);
            _tool.SetForcedFactionPerTeam(_forcedFactions);
            _tool.SetForcedColorsPerTeam(_forcedTeamColors);
            _tool.SetForcedNamesPerTeam(_forcedNames);
            // Only the values are passed, not the team keys. Entries created by the AI toggle
            // receive their team id through the ForcedAi constructor.
            _tool.SetForcedAisPerTeam(_forcedAis.Values);
            _tool.SetForcedPartnershipsPerTeam(_forcedPartnerships);
        }

        /// <summary>
        /// Builds and handles the controls of one team slot. It owns no settings of its own: it
        /// reads and writes the shared dictionaries at its team id, and keeps references to its
        /// controls so handlers can show or hide related ones.
        /// </summary>
        private class TeamLimitationWrapper
        {
            /// <summary>
            /// This list is static, so it is filled on the first construction and reused by
            /// every later row and page.
            /// </summary>
            private static List<AiDifficulty> _aiDifficultyDownValueMapper;

            private readonly int _teamId;
            private readonly IClientSettings _clientSettings;
            private readonly IFactionLookup _factionLookup;

            private readonly Dictionary<int, FactionReference> _forcedFactions;
            private readonly Dictionary<int, TeamColor> _forcedTeamColors;
            private readonly Dictionary<int, string> _forcedNames;
            private readonly Dictionary<int, AdventureMapMetadata.ForcedAi> _forcedAis;
            private readonly Dictionary<int, ForcedPartnershipSetting> _forcedPartnerships;
            private readonly Dictionary<int, int> _commanderLevelLimits;
            private readonly Dictionary<int, int> _commanderCountLimits;
            private readonly Dictionary<int, int> _commanderReviveLimits;

            private IUITextMeshDropdown _factionTypeDropdown;
            private IUITextMeshInputField _nameInputField;
            private IUIToggle _forceAiToggle;
            private IUIToggle _forceAiModeToggle;
            private IUITextMeshDropdown _forceAiDifficultyDropdown;
            private IUITextMeshDropdown _teamColorDropdown;
            /// <summary>
            /// This is the faction shown in the dropdown. It is kept separately so that turning the
            /// force toggle on can store it even if the dropdown was never changed.
            /// </summary>
            private FactionTypes _selectedFactionType;

            public TeamLimitationWrapper(Dictionary<int, FactionReference> forcedFactions,
                                         Dictionary<int, TeamColor> forcedTeamColors,
                                         Dictionary<int, string> forcedNames,
                                         Dictionary<int, AdventureMapMetadata.ForcedAi> forcedAis,
                                         Dictionary<int, ForcedPartnershipSetting> forcedPartnerships,
                                         Dictionary<int, int> commanderLevelLimits,
                                         Dictionary<int, int> commanderCountLimits,
                                         Dictionary<int, int> commanderReviveLimits,
                                         int teamId,
                                         IClientSettings clientSettings,
                                         IFactionLookup factionLookup)
            {
                _forcedFactions = forcedFactions;
                _forcedTeamColors = forcedTeamColors;
                _forcedNames = forcedNames;
                _forcedAis = forcedAis;
                _forcedPartnerships = forcedPartnerships;
                _commanderLevelLimits = commanderLevelLimits;
                _commanderCountLimits = commanderCountLimits;
                _commanderReviveLimits = commanderReviveLimits;
                _teamId = teamId;
                _clientSettings = clientSettings;
                _factionLookup = factionLookup;

                if(_aiDifficultyDownValueMapper is null)
                {
                    _aiDifficultyDownValueMapper = ((AiDifficulty[])System.Enum.GetValues(typeof(AiDifficulty))).ToList();
                }
            }

            public void Draw(MapSettingsToolUI mapSettingsMenu)
            {
                // The indexer throws KeyNotFoundException when the limit dictionary lacks this
                // team, unlike the forced-setting lookups below, which fall back to defaults.
                var levelLimit = mapSettingsMenu.AddInputField($"LevelEditor/Limitations/CommanderLevelLimit/Team{_teamId}", "LevelEditor/Limitations/CommanderLevelLimit/Tooltip", _commanderLevelLimits[_teamId].ToString());
                levelLimit.SetContentType(InputFieldContentType.IntegerNumber);
                // The handlers read the typed text back through InputFieldValueInt.
                levelLimit.OnInputFieldChanged += HandleCommanderLevelChanged;

                var countLimit = mapSettingsMenu.AddInputField($"LevelEditor/Limitations/CommanderCountLimit/Team{_teamId}", "LevelEditor/Limitations/CommanderCountLimit/Tooltip", _commanderCountLimits[_teamId].ToString());
                countLimit.SetContentType(InputFieldContentType.IntegerNumber);
                countLimit.OnInputFieldChanged += HandleCommanderCountChanged;

                var reviveLimit = mapSettingsMenu.AddInputField($"LevelEditor/Limitations/CommanderReviveLimit/Team{_teamId}", "LevelEditor/Limitations/CommanderReviveLimit/Tooltip", _commanderReviveLimits[_teamId].ToString());
                reviveLimit.SetContentType(InputFieldContentType.IntegerNumber);
                reviveLimit.OnInputFieldChanged += HandleCommanderReviveChanged;

                var forcedFaction = _forcedFactions.TryGetValue(_teamId, out var forcedFactionReference);
                mapSettingsMenu.AddToggle("Adventure/MapFormat/ForceFactionToggle", string.Empty, forcedFaction, value => ToggleForcedFaction(value));

                // The stored faction index is cast back to FactionTypes. Without a forced faction
                // the dropdown starts at WildHorde and is hidden, and turning the toggle on then
                // stores WildHorde until another faction is chosen.
                _selectedFactionType = forcedFaction ? (FactionTypes)forcedFactionReference.FactionIndex : FactionTypes.WildHorde;
                // The filter lists only specific factions other than Invalid whose content profile
                // is included in the client's debug content profile.
                _factionTypeDropdown = mapSettingsMenu.AddEnumDropdown(
                    string.Empty,
                    string.Empty,
                    _selectedFactionType,
                    true,
                    HandleFactionTypeDropDownChange,
                    type => type.IsSpecificFaction()
                            && type != FactionTypes.Invalid
                            && _clientSettings.Debug.ContentProfile.IsIncludedInProfile(_factionLookup.GetFaction(type.GetFactionIndex()).ContentProfile));
                // The dropdown is visible only while a faction is forced, and ToggleForcedFaction
                // keeps it in step.
                _factionTypeDropdown.Active = forcedFaction;

                // Blue is only a display default. No entry is stored until the dropdown changes,
                // so an untouched slot has no forced color.
                var teamColor = _forcedTeamColors.TryGetValue(_teamId, out var forcedColor) ? forcedColor : TeamColor.Blue;
                _teamColorDropdown = mapSettingsMenu.AddEnumDropdown("Adventure/MapFormat/ForceTeamColor", string.Empty, teamColor, true, HandleTeamColorDropDownChange);

                // An empty name is shown when none is forced. Once the field has been typed into,
                // the entry stays even if the text is cleared back to empty.
                var forcedName = _forcedNames.TryGetValue(_teamId, out var name) ? name : "";
                _nameInputField = mapSettingsMenu.AddInputField("Adventure/MapFormat/ForceFactionName", "", forcedName, HandleNameInputChanged);
                _nameInputField.SetContentType(InputFieldContentType.Standard);
                _nameInputField.SetLineType(InputFieldLineType.SingleLine);

                var forcedAi = _forcedAis.TryGetValue(_teamId, out var forcedAiData);
                // The toggle shows as forced only when an entry exists and its IsForced flag is
                // set; an entry can exist with IsForced false.
                _forceAiToggle = mapSettingsMenu.AddToggle("Adventure/MapFormat/ForceAi", "", forcedAi && forcedAiData.IsForced, HandleAiToggleChanged);
                _forceAiModeToggle = mapSettingsMenu.AddToggle("Adventure/MapFormat/ForceAi/ToggleMode", "", forcedAi && forcedAiData.ForceMode, HandleAiModeToggleChanged);
                // Superhuman is shown only when there is no entry, and the dropdown is hidden in
                // that case.
                _forceAiDifficultyDropdown = mapSettingsMenu.AddEnumDropdown("Adventure/MapFormat/ForceAi/Mode", string.Empty, forcedAi ? forcedAiData.Difficulty : AiDifficulty.Superhuman, false, HandleAiDifficultyChanged);
                // The mode toggle and difficulty dropdown stay hidden until an entry exists,
                // because their handlers change the stored ForcedAi in place and need one present.
                _forceAiModeToggle.Active = forcedAi;
                _forceAiDifficultyDropdown.Active = forcedAi;

                // Undefined is shown, not stored, when the team has no partnership entry.
                var partnershipValue = _forcedPartnerships.TryGetValue(_teamId, out var partnership) ? partnership : ForcedPartnershipSetting.Undefined;
                mapSettingsMenu.AddEnumDropdown("Adventure/MapFormat/ForcedPartnership", string.Empty, partnershipValue, true, HandleForcedPartnershipDropdownChange);
            }

            private void ToggleForcedFaction(bool force)
            {
                if (force)
                {
                    // Stores the faction currently selected in the dropdown.
                    _forcedFactions[_teamId] = new FactionReference(_selectedFactionType);
                }
                else
                {
                    // Turning force off removes the key entirely, so ApplyChanges sends no forced
                    // faction for this team. _selectedFactionType keeps the last choice for a
                    // later re-enable.
                    _forcedFactions.Remove(_teamId);
                }

                _factionTypeDropdown.Active = force;
            }

            /// <summary>
            /// Updates both the remembered selection and the stored entry, so toggling force off
            /// and on again restores this faction.
            /// </summary>
            private void HandleFactionTypeDropDownChange(FactionTypes value)
            {
                _selectedFactionType = value;
                _forcedFactions[_teamId] = new FactionReference(value);
            }

            private void HandleTeamColorDropDownChange(TeamColor value)
            {
                _forcedTeamColors[_teamId] = value;
            }

            private void HandleNameInputChanged(IUITextMeshInputField inputField)
            {
                _forcedNames[_teamId] = inputField.InputFieldValue;
            }

            /// <summary>
            /// Replaces any existing entry with a new ForcedAi built from the team id and flag,
            /// which discards the mode and difficulty set on the old object. The mode toggle is
            /// then shown or hidden with the flag and reset to the new object's ForceMode. The
            /// difficulty dropdown's visibility is not changed here.
            /// </summary>
            private void HandleAiToggleChanged(bool isForced)
            {
                _forcedAis[_teamId] = new AdventureMapMetadata.ForcedAi(_teamId, isForced);
                _forceAiModeToggle.Active = isForced;
                _forceAiModeToggle.ToggleValue = _forcedAis[_teamId].ForceMode;
            }

            /// <summary>
            /// Changes the stored ForcedAi in place and shows the difficulty dropdown only while
            /// mode forcing is on. The team's entry must exist, or the indexer throws.
            /// </summary>
            private void HandleAiModeToggleChanged(bool isForced)
            {
                _forcedAis[_teamId].ForceMode = isForced;
                _forceAiDifficultyDropdown.Active = isForced;
            }

            /// <summary>
            /// Also mutates the stored object in place and likewise needs the team's entry to
            /// exist.
            /// </summary>
            private void HandleAiDifficultyChanged(AiDifficulty difficulty)
            {
                _forcedAis[_teamId].Difficulty = difficulty;
            }

            private void HandleForcedPartnershipDropdownChange(ForcedPartnershipSetting value)
            {
                _forcedPartnerships[_teamId] = value;
            }

            /// <summary>
            /// Stores the parsed integer on every change. Draw already required this key, so the
            /// write overwrites an entry rather than adding one.
            /// </summary>
            private void HandleCommanderLevelChanged(IUITextMeshInputField inputField)
            {
                _commanderLevelLimits[_teamId] = inputField.InputFieldValueInt;
            }

            private void HandleCommanderCountChanged(IUITextMeshInputField inputField)
            {
                _commanderCountLimits[_teamId] = inputField.InputFieldValueInt;
            }

            private void HandleCommanderReviveChanged(IUITextMeshInputField inputField)
            {
                _commanderReviveLimits[_teamId] = inputField.InputFieldValueInt;
            }
        }
    }
}
