/*
 * Edits the general page of the map settings tool: name, description, default time and weather,
 * hostile growth, music, map type, gameplay toggles, a single map tag and a game config text.
 * Initialize copies each value from the tool into private fields. Draw builds controls seeded from
 * those fields and wires each control's change callback to overwrite its field. ApplyChanges
 * writes all fields back to the tool. Edits therefore stay local until ApplyChanges runs, and
 * Initialize must run before Draw so the controls start from the tool's values.
 */
using System.Linq;
using Fennelia.Sound;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Lobby;
using SongsOfConquest.Server.Adventure.Map.Provider;

namespace SongsOfConquest.LevelEditor
{
    public class MapSettingsGeneralContent : IMapSettingsToolUIContent
    {
        /// <summary>
        /// These start as empty strings rather than null until Initialize loads the tool's text.
        /// </summary>
        private string _description = string.Empty;
        private string _name = string.Empty;

        private IMapSettingsTool _tool;
        private ILocalizationHandler _localization;
        private readonly ILevelEditorFacade _facade;

        /// <summary>
        /// Atmosphere defaults, each edited by a slider in Draw that ranges from 0 to 1.
        /// </summary>
        private float _defaultTime;
        private float _defaultRain;
        private float _defaultWind;
        private float _defaultThunder;

        private HostileGrowthSpeed _defaultHostileGrowth;
        private MusicType _defaultMusicType;
        private LevelType _mapType;

        private bool _randomEventsEnabled;
        private bool _showFullTroopRosterInTowns;

        private bool _fightOrFlightFleeingEnabled;
        private bool _fightOrFlightJoiningEnabled;
        private bool _banModdedWielders;

        /// <summary>
        /// Free text edited in a multi-line input; it stays null until Initialize copies it from
        /// the tool.
        /// </summary>
        private string _gameConfig;

        /// <summary>
        /// Only one tag is edited here, although the tool reads and writes tags as a collection.
        /// </summary>
        private MapTag _mapTag;

        public MapSettingsGeneralContent(IMapSettingsTool tool, ILocalizationHandler localization, ILevelEditorFacade facade)
        {
            _tool = tool;
            _localization = localization;
            _facade = facade;
        }

        public string NameKey { get; } = "General";
        public bool IsVisible { get; } = true;

        /// <summary>
        /// Takes a snapshot of the tool's current values; calling it again overwrites any edits
        /// made through Draw's controls that were not yet applied.
        /// </summary>
        public void Initialize()
        {
            _name = _tool.GetName();
            _description = _tool.GetDescription();

            _defaultTime = _tool.defaultTime;
            _defaultRain = _tool.defaultRain;
            _defaultWind = _tool.defaultWind;
            _defaultHostileGrowth = _tool.defaultHostileGrowth;
            _defaultMusicType = _tool.defaultMusicType;
            _defaultThunder = _tool.defaultThunder;
            _mapType = _tool.GetMapType();

            _randomEventsEnabled = _tool.RandomEventsEnabled;
            _showFullTroopRosterInTowns = _tool.ShowFullTroopRosterInTowns;

            _fightOrFlightFleeingEnabled = _tool.FightOrFlightFleeingEnabled;
            _fightOrFlightJoiningEnabled = _tool.FightOrFlightJoiningEnabled;
            _banModdedWielders = _tool.BanModdedWielders;

            _gameConfig = _tool.GameConfig;
            // First() throws InvalidOperationException if the tool reports no tags, so the map
            // must carry at least one; any tags after the first are not loaded.
            _mapTag = _tool.GetMapTags().First();
        }

        public void Draw(MapSettingsToolUI mapSettingsMenu)
        {
            IUITextMeshInputField nameInput = mapSettingsMenu.AddInputField(_localization.GetText("Adventure/MapFormat/Name"), "", _name);
            // Each handler overwrites the buffered field on every change, and the tool itself is
            // untouched until ApplyChanges.
            nameInput.OnInputFieldChanged += x => _name = x.InputFieldValue;
            nameInput.SetContentType(InputFieldContentType.Standard);

            IUITextMeshInputField descriptionInput = mapSettingsMenu.AddInputField(_localization.GetText("Adventure/MapFormat/Description"), "", _description);
            descriptionInput.OnInputFieldChanged += x => _description = x.InputFieldValue;
            descriptionInput.SetContentType(InputFieldContentType.Standard);
            descriptionInput.SetLineType(InputFieldLineType.MultiLineSubmit);
            // Keeps the width and makes the description box four times its default height, so a
            // height of 30 becomes 120.
            descriptionInput.Size = new UnityEngine.Vector2(descriptionInput.Size.x, descriptionInput.Size.y * 4f);

            mapSettingsMenu.AddSlider("Adventure/MapFormat/Time", "DataTypes/AtmosphereCondition/time/Tooltip", _defaultTime, 0, 1, value => _defaultTime = value);
            mapSettingsMenu.AddSlider("Adventure/MapFormat/Rain", "DataTypes/AtmosphereCondition/rain/Tooltip", _defaultRain, 0, 1, value => _defaultRain = value);
            mapSettingsMenu.AddSlider("Adventure/MapFormat/Wind", "DataTypes/AtmosphereCondition/wind/Tooltip", _defaultWind, 0, 1, value => _defaultWind = value);
            mapSettingsMenu.AddSlider("Adventure/MapFormat/Thunder", "DataTypes/AtmosphereCondition/thunder/Tooltip", _defaultThunder, 0, 1, value => _defaultThunder = value);

            mapSettingsMenu.AddEnumDropdown("Adventure/MapFormat/HostileGrowth", "", _defaultHostileGrowth, false, type => _defaultHostileGrowth = type);
            mapSettingsMenu.AddEnumDropdown("Adventure/MapFormat/Music", "", _defaultMusicType, true, type => _defaultMusicType = type);

            // The map type dropdown appears only in the level editor context. Elsewhere _mapType
            // keeps the value loaded by Initialize, and ApplyChanges writes that unchanged value
            // back.
            if (_facade.CurrentContext is ContextIdentifier.LevelEditor)
            {
                mapSettingsMenu.AddEnumDropdown("Adventure/MapFormat/MapType", "", _mapType, true, t => _mapType = t);
            }

            mapSettingsMenu.AddToggle("Adventure/MapFormat/RandomEventsEnabled", "", _randomEventsEnabled, b => _randomEventsEnabled = b);
            mapSettingsMenu.AddToggle("Adventure/MapFormat/ShowFullTroopRosterInTowns", "", _showFullTroopRosterInTowns, b => _showFullTroopRosterInTowns = b);

            mapSettingsMenu.AddToggle("Adventure/MapFormat/FightOrFlight/FleeingEnabled", "", _fightOrFlightFleeingEnabled, b => _fightOrFlightFleeingEnabled = b);
            mapSettingsMenu.AddToggle("Adventure/MapFormat/FightOrFlight/JoiningEnabled", "", _fightOrFlightJoiningEnabled, b => _fightOrFlightJoiningEnabled = b);

            mapSettingsMenu.AddToggle("Adventure/MapFormat/BanModdedWielders", "", _banModdedWielders, b => _banModdedWielders = b);

            mapSettingsMenu.AddEnumDropdown("Adventure/MapFormat/MapTag", "", _mapTag, true, t => _mapTag = t);

            IUITextMeshInputField gameConfigInput = mapSettingsMenu.AddInputField("Adventure/MapFormat/GameConfig", "", _gameConfig, inputField => _gameConfig = inputField.InputFieldValue);
            gameConfigInput.SetContentType(InputFieldContentType.Standard);
            gameConfigInput.SetLineType(InputFieldLineType.MultiLineSubmit);
            // Multiplies the layout element's minimum height by eight, so 40 becomes 320. The
            // field's object must carry a LayoutElement for this access to succeed.
            gameConfigInput.GetComponent<UnityEngine.UI.LayoutElement>().minHeight *= 8;
        }

        public void Clear()
        {
        }

        /// <summary>
        /// Pushes every buffered value to the tool in one pass, and fields that were never edited
        /// are rewritten with the values Initialize read.
        /// </summary>
        public void ApplyChanges()
        {
            _tool.SetName(_name);
            _tool.SetDescription(_description);

            _tool.defaultTime = _defaultTime;
            _tool.defaultRain = _defaultRain;
            _tool.defaultWind = _defaultWind;
            _tool.defaultThunder = _defaultThunder;
            _tool.defaultHostileGrowth = _defaultHostileGrowth;
            _tool.defaultMusicType = _defaultMusicType;
            _tool.SetMapType(_mapType);

            _tool.RandomEventsEnabled = _randomEventsEnabled;
            _tool.ShowFullTroopRosterInTowns = _showFullTroopRosterInTowns;

            _tool.FightOrFlightFleeingEnabled = _fightOrFlightFleeingEnabled;
            _tool.FightOrFlightJoiningEnabled = _fightOrFlightJoiningEnabled;
            _tool.BanModdedWielders = _banModdedWielders;

            _tool.GameConfig = _gameConfig;
            // Replaces the tool's tag collection with a one-element array holding the selected
            // tag.
            _tool.SetMapTags(new[] { _mapTag });
        }
    }
}
