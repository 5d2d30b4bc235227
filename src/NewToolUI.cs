/*
 * Drives the panel of the "new map" tool. When the toolbox starts the New tool it shows the panel,
 * and it pushes name, map size and generator choice into the tool as the user edits. Each
 * generator type gets a fresh settings object; the Island and RandomMap ones carry a seed that is
 * randomized on show and whenever settings are rebuilt, and overwritten by edits to the seed
 * field. Confirm runs the tool's Apply one frame later with the current generator settings and
 * turns its error codes into a name warning. SetupLanguage runs in the constructor and on each
 * language change, and it rebuilds the generator settings too.
 */
#region

using System;
using System.Collections.Generic;
using Fennelia.Utilities;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using Zenject;

#endregion

namespace SongsOfConquest.LevelEditor
{
    public class NewToolUI : IInitializable, IDisposable
    {
        private INewTool _tool;
        private Settings _settings;
        private ILocalizationHandler _localization;
        private ILevelEditorFacade _facade;
        private readonly IToolbox _toolbox;
        private readonly IAsyncTaskProcessor _taskProcessor;

        /// <summary>
        /// Replaced by CreateNewGeneratorSettings, which the constructor already reaches through
        /// SetupLanguage.
        /// </summary>
        private ILevelEditorMapGeneratorSettings _mapGeneratorSettings = new EmptyMapGeneratorSettings();

        #region Init & Dispose
        public NewToolUI(INewTool tool, Settings settings, ILocalizationHandler localization, ILevelEditorFacade facade, IToolbox toolbox, IAsyncTaskProcessor taskProcessor)
        {
            _tool = tool;
            _settings = settings;
            _localization = localization;
            _facade = facade;
            _toolbox = toolbox;
            _taskProcessor = taskProcessor;

            // Runs before Initialize, so labels, dropdown options, the tool's Size and
            // GeneratorType and the generator settings exist before any event is subscribed.
            SetupLanguage();
        }

        public void Initialize()
        {
            _localization.OnLanguageChanged += SetupLanguage;
            _toolbox.OnToolStarted += HandleToolStarted;
            _toolbox.OnToolStopped += HandleToolStopped;

            // These four handlers are lambdas that -= cannot remove, so Dispose sets the delegates
            // to null instead, dropping every handler on them.
            _settings.Name.OnInputFieldChanged += _ => ApplyName();
            // The dropdown index maps to a MapSize by its position in Enum.GetValues.
            _settings.Size.OnDropdownValueChanged += () => _tool.Size = DropdownValue2MapSize(_settings.Size.DropdownValue);
            _settings.CancelButton.OnClicked += () => _tool.Cancel();
            _settings.ConfirmButton.OnClicked += Apply;
            _settings.GeneratorDropdown.OnDropdownValueChanged += HandleGeneratorTypeChanged;
            _settings.RandomSeedInput.OnInputFieldChanged += HandleRandomSeedChanged;
            // The seed field takes integers only, which HandleRandomSeedChanged reads as
            // InputFieldValueInt.
            _settings.RandomSeedInput.SetContentType(InputFieldContentType.IntegerNumber);
            // Runs once: size and generator dropdowns are shown only when the facade's context is
            // the level editor.
            SetupContext();
        }

        private void HandleGeneratorTypeChanged()
        {
            var generatorType = DropdownValue2GeneratorType(_settings.GeneratorDropdown.DropdownValue);

            // Picking the generator already in use keeps the current settings object and its seed.
            if (generatorType == _tool.GeneratorType)
                return;

            _tool.GeneratorType = generatorType;
            CreateNewGeneratorSettings();
        }

        private void CreateNewGeneratorSettings()
        {
            // Hidden by default; only the two seeded generator types show the seed field.
            _settings.RandomSeedInput.Active = false;

            switch (_tool.GeneratorType)
            {
                case LevelEditorMapGeneratorType.Empty:
                    _mapGeneratorSettings = new EmptyMapGeneratorSettings();
                    break;

                case LevelEditorMapGeneratorType.Island:
                    _settings.RandomSeedInput.Active = true;
                    _mapGeneratorSettings = new WorldMapGeneratorSettings();
                    break;

                case LevelEditorMapGeneratorType.RandomMap:
                    _settings.RandomSeedInput.Active = true;
                    _mapGeneratorSettings = new RandomMapGeneratorSettings();
                    break;

                default:
                    // Any generator type without a case here throws, including one listed by
                    // AllMapGeneratorTypes.
                    throw new InvalidOperationException($"MapGenerator Type:{_tool.GeneratorType} is not supported!");
            }

            // Has no effect for Empty settings, which carry no seed.
            GenerateNewSeed();
        }

        public void Dispose()
        {
            _localization.OnLanguageChanged -= SetupLanguage;
            _toolbox.OnToolStarted -= HandleToolStarted;
            _toolbox.OnToolStopped -= HandleToolStopped;
            _settings.GeneratorDropdown.OnDropdownValueChanged -= HandleGeneratorTypeChanged;
            _settings.RandomSeedInput.OnInputFieldChanged -= HandleRandomSeedChanged;

            // Plain assignment clears the lambdas subscribed in Initialize, which -= could not
            // reference.
            _settings.Name.OnInputFieldChanged = null;
            _settings.Size.OnDropdownValueChanged = null;
            _settings.CancelButton.OnClicked = null;
            _settings.ConfirmButton.OnClicked = null;
        }
        #endregion

        #region Private Methods
        private void HandleToolStarted(Tool tool)
        {
            // Starting any other tool hides the panel; starting New shows it and resets its
            // fields.
            _settings.Transform.Active = tool == Tool.New;

            if (_settings.Transform.Active)
            {
                Show();
            }
        }

        private void HandleToolStopped(Tool tool)
        {
            // The panel is hidden on stop only when the stopped-into tool is None.
            if (_settings.Transform.Active && tool == Tool.None)
            {
                _settings.Transform.Active = false;
            }
        }

        private void Show()
        {
            // Each show resets the name to "unnamed", pushes it to the tool and clears the
            // warning, then draws a new seed.
            _settings.Name.InputFieldValue = "unnamed";
            ApplyName();

            GenerateNewSeed();
        }

        private void GenerateNewSeed()
        {
            if (_mapGeneratorSettings is WorldMapGeneratorSettings worldGenerator)
            {
                // Range with int bounds excludes the maximum, so the seed is 0 to 9,999,999. Being
                // non-negative, it keeps its value when cast to uint. The same number goes into
                // the field so UI and settings agree.
                var randomSeed = UnityEngine.Random.Range(0, 10000000);
                worldGenerator.RandomSeed = (uint)randomSeed;
                _settings.RandomSeedInput.InputFieldValueInt = randomSeed;
            }
            else if (_mapGeneratorSettings is RandomMapGeneratorSettings randomMapGenerator)
            {
                var randomSeed = UnityEngine.Random.Range(0, 10000000);
                randomMapGenerator.RandomSeed = (uint)randomSeed;
                _settings.RandomSeedInput.InputFieldValueInt = randomSeed;
            }
        }

        private void SetupContext()
        {
            // Evaluated only from Initialize; a later context change does not update the
            // dropdowns.
            var isInLevelEditor = _facade.CurrentContext == ContextIdentifier.LevelEditor;
            _settings.Size.Active = isInLevelEditor;
            _settings.GeneratorDropdown.Active = isInLevelEditor;
        }

        private void SetupLanguage()
        {
            _settings.Header.Text = _localization.GetText("LevelEditor/Tool/New");
            _settings.CancelButton.Text = _localization.GetText("Common/Cancel");
            _settings.ConfirmButton.Text = _localization.GetText("Common/Confirm");
            _settings.Name.Text = _localization.GetText("LevelEditor/Tool/New/Name");

            SetupSizeDropdown();
            SetupGeneratorDropdown();

            // Runs after SetupGeneratorDropdown so it builds settings for the GeneratorType just
            // synced to the dropdown, drawing a new seed on every language change.
            CreateNewGeneratorSettings();
        }

        private void SetupSizeDropdown()
        {
            var dropdownOptions = new List<UITextMeshDropdown.Option>();
            foreach (MapSize size in Enum.GetValues(typeof(MapSize)))
            {
                var sizeString = _localization.GetText("Adventure/MapSize/" + size);
                dropdownOptions.Add(new UITextMeshDropdown.Option(sizeString));
            }

            _settings.Size.SetDropdownOptions(dropdownOptions);
            // Each language setup resets the selection to Large, discarding an earlier size
            // choice.
            _settings.Size.DropdownValue = MapSize2DropdownValue(MapSize.Large);
            // Read back through the index mapping so tool and dropdown hold the same size.
            _tool.Size = DropdownValue2MapSize(_settings.Size.DropdownValue);

            _settings.Size.Text = _localization.GetText("Adventure/MapFormat/Size");
        }

        private void SetupGeneratorDropdown()
        {
            var dropdownOptions = new List<UITextMeshDropdown.Option>();
            foreach (var generatorType in _facade.Serialization.AllMapGeneratorTypes)
            {
                var generatorString = _localization.GetText($"LevelEditor/Tool/New/GeneratorType/{generatorType}");
                dropdownOptions.Add(new UITextMeshDropdown.Option(generatorString));
            }

            _settings.GeneratorDropdown.SetDropdownOptions(dropdownOptions);
            // Keeps the tool's current generator selected across rebuilds; a type missing from the
            // list falls back to index 0, the first listed type.
            _settings.GeneratorDropdown.DropdownValue = GeneratorType2DropdownValue(_tool.GeneratorType);
            _tool.GeneratorType = DropdownValue2GeneratorType(_settings.GeneratorDropdown.DropdownValue);

            _settings.GeneratorDropdown.Text = _localization.GetText("LevelEditor/Tool/New/GeneratorType");
        }

        private MapSize DropdownValue2MapSize(int value)
        {
            // The value is a zero-based index into Enum.GetValues, which is ordered by underlying
            // value; an index outside the array makes GetValue throw IndexOutOfRangeException.
            return (MapSize)Enum.GetValues(typeof(MapSize)).GetValue(value);
        }

        private static int MapSize2DropdownValue(MapSize size)
        {
            // Linear search for the size's position in the same array DropdownValue2MapSize
            // indexes, so the two are inverses; an absent value maps to 0.
            var sizes = (MapSize[])Enum.GetValues(typeof(MapSize));
            for (var i = 0; i < sizes.Length; i++)
            {
                if (sizes[i] == size) return i;
            }

            return 0;
        }

        private LevelEditorMapGeneratorType DropdownValue2GeneratorType(int value)
        {
            // Options are built from this same array in the same order, so dropdown index i names
            // AllMapGeneratorTypes[i].
            return _facade.Serialization.AllMapGeneratorTypes[value];
        }

        private int GeneratorType2DropdownValue(LevelEditorMapGeneratorType generatorType)
        {
            var types = _facade.Serialization.AllMapGeneratorTypes;

            for (var i = 0; i < types.Length; i++)
            {
                if (types[i] == generatorType) return i;
            }

            return 0;
        }

        private void ApplyName()
        {
            _tool.Name = _settings.Name.InputFieldValue;
            // Any name edit hides the warning; Apply shows it again if the tool rejects the name.
            _settings.NameWarning.Active = false;
        }

        private void HandleRandomSeedChanged(IUITextMeshInputField input)
        {
            if (_mapGeneratorSettings is WorldMapGeneratorSettings worldGeneratorSettings)
            {
                // Writes the entered seed into whichever seeded settings object is current; Empty
                // settings ignore it.
                worldGeneratorSettings.RandomSeed = (uint)input.InputFieldValueInt;
            }
            else if (_mapGeneratorSettings is RandomMapGeneratorSettings randomGeneratorSettings)
            {
                randomGeneratorSettings.RandomSeed = (uint)input.InputFieldValueInt;
            }
        }

        private void Apply()
        {
            ApplyName();
            // The disclaimer is shown and moved to last sibling, so it draws above its siblings,
            // before the tool's Apply is deferred by a frame.
            _settings.GeneratingDisclaimer.Active = true;
            _settings.GeneratingDisclaimer.MakeLastSibling();
            // After the frame, Apply runs with the current generator settings; the inner callback
            // receives its error code.
            _taskProcessor.WaitForNextFrame().Wait(() => _tool.Apply(_mapGeneratorSettings).Wait(errorCode =>
            {
                // Only NameTaken and NameInvalid show a message; every code, handled or not, hides
                // the disclaimer afterwards.
                switch (errorCode)
                {
                    case FileErrorCodes.NameTaken:
                        _settings.NameWarning.Active = true;
                        _settings.NameWarning.Text = _localization.GetText("LevelEditor/Tool/New/NameTaken");
                        break;

                    case FileErrorCodes.NameInvalid:
                        _settings.NameWarning.Active = true;
                        _settings.NameWarning.Text = _localization.GetText("LevelEditor/Tool/New/NameInvalid");
                        break;
                }

                _settings.GeneratingDisclaimer.Active = false;
            }));
        }
        #endregion

        #region Helper Classes
        /// <summary>
        /// Serialized references to the panel's UI widgets, wired up outside this class.
        /// </summary>
        [Serializable]
        public class Settings
        {
            public UITransform Transform;
            public UITextMesh Header;
            public UITextMeshInputField Name;
            public UIText NameWarning;
            public UITextMeshDropdown Size;
            public UIButton CancelButton;
            public UIButton ConfirmButton;
            public UITransform GeneratingDisclaimer;
            public UITextMeshDropdown GeneratorDropdown;
            public UITextMeshInputField RandomSeedInput;
        }
        #endregion
    }
}
