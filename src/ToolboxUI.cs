/*
 * Drives the level editor's tool buttons. Initialize wires localized tooltips, makes each button's
 * click select its tool, syncs the buttons with the active tool, and enables some buttons only in
 * the Playing context. On every tool start, all buttons become interactable again and the active
 * tool's button is disabled, which marks it as selected. ToolToButton maps each tool enum value to
 * its button. ISettings and its serializable implementation supply the button instances from the
 * inspector.
 */
using SongsOfConquest.Client.Menu.Tooltip;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using System;
using Zenject;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public class ToolboxUI : IInitializable, IDisposable
    {
        private IToolbox _toolbox;

        private ISettings _settings;
        private ILocalizationHandler _localization;
        /// <summary>
        /// Holds every value of the Tool enum, read once in the constructor and used to reset all
        /// buttons on each tool change.
        /// </summary>
        private Tool[] _allTools;
        private ILevelEditorFacade _facade;

        public ToolboxUI(IToolbox toolbox,
            ISettings settings,
            ILocalizationHandler localization,
            ILevelEditorFacade facade)
        {
            _toolbox = toolbox;
            _settings = settings;
            _localization = localization;
            _facade = facade;

            _allTools = (Tool[])Enum.GetValues(typeof(Tool));
        }

        public void Initialize()
        {
            _localization.OnLanguageChanged += SetupLanguage;
            SetupLanguage();

            _toolbox.OnToolStarted += HandleToolStarted;
            // Called once directly so the button of the tool already active at startup is disabled
            // as well.
            HandleToolStarted(_toolbox.Tool);

            // These handlers are lambdas, which cannot be removed with -=, so Dispose clears them
            // differently.
            _settings.CameraButton.OnClicked += () => _toolbox.Tool = Tool.Camera;
            _settings.DrawTileButton.OnClicked += () => _toolbox.Tool = Tool.DrawTile;
            _settings.DrawHeightButton.OnClicked += () => _toolbox.Tool = Tool.DrawHeight;
            _settings.DrawDecorationButton.OnClicked += () => _toolbox.Tool = Tool.DrawDecoration;
            _settings.DrawStandaloneDecorationButton.OnClicked += () => _toolbox.Tool = Tool.DrawStandaloneDecoration;
            _settings.DrawEffectButton.OnClicked += () => _toolbox.Tool = Tool.DrawEffect;
            _settings.DrawRoadButton.OnClicked += () => _toolbox.Tool = Tool.DrawRoad;
            _settings.DrawMapEntity.OnClicked += () => _toolbox.Tool = Tool.DrawMapEntity;
            _settings.DrawThemeButton.OnClicked += () => _toolbox.Tool = Tool.DrawTheme;
            _settings.DrawWaterButton.OnClicked += () => _toolbox.Tool = Tool.DrawWater;
            // Must run after the buttons exist. It sets the context-dependent visibility once and
            // is not re-evaluated later.
            SetupContext();
        }

        public void Dispose()
        {
            _localization.OnLanguageChanged -= SetupLanguage;
            _toolbox.OnToolStarted -= HandleToolStarted;

            // Assigning null removes every handler on the button, not only the lambdas added in
            // Initialize.
            _settings.CameraButton.OnClicked = null;
            _settings.DrawTileButton.OnClicked = null;
            _settings.DrawHeightButton.OnClicked = null;
            _settings.DrawDecorationButton.OnClicked = null;
            _settings.DrawStandaloneDecorationButton.OnClicked = null;
            _settings.DrawRoadButton.OnClicked = null;
            _settings.DrawMapEntity.OnClicked = null;
            _settings.DrawThemeButton.OnClicked = null;
            _settings.SelectMapEntityButton.OnClicked = null;
            _settings.DrawWaterButton.OnClicked = null;
        }

        private void SetupContext()
        {
            // The tile, theme and entity-selection buttons are active only in the Playing context.
            // In any other context they are set inactive.
            bool isPlaying = _facade.CurrentContext == ContextIdentifier.Playing;
            _settings.DrawTileButton.Active = isPlaying;
            _settings.DrawThemeButton.Active = isPlaying;
            _settings.SelectMapEntityButton.Active = isPlaying;
        }

        private void SetupLanguage()
        {
            // Each tooltip's text is resolved when its TooltipDescription is created, so all
            // tooltips are rebuilt on every language change.
            _settings.CameraButton.Tooltip = new TooltipDescription(_localization.GetText("LevelEditor/Tool/Camera"));
            _settings.DrawTileButton.Tooltip = new TooltipDescription(_localization.GetText("LevelEditor/Tool/DrawTile"));
            _settings.DrawHeightButton.Tooltip = new TooltipDescription(_localization.GetText("LevelEditor/Tool/DrawHeight"));
            _settings.DrawEffectButton.Tooltip = new TooltipDescription(_localization.GetText("LevelEditor/Tool/DrawEffect"));
            _settings.DrawDecorationButton.Tooltip = new TooltipDescription(_localization.GetText("LevelEditor/Tool/DrawDecoration"));
            _settings.DrawStandaloneDecorationButton.Tooltip = new TooltipDescription(_localization.GetText("LevelEditor/Tool/DrawStandaloneDecoration"));
            _settings.DrawRoadButton.Tooltip = new TooltipDescription(_localization.GetText("LevelEditor/Tool/DrawRoad"));
            _settings.DrawMapEntity.Tooltip = new TooltipDescription(_localization.GetText("LevelEditor/Tool/DrawMapEntity"));
            _settings.DrawThemeButton.Tooltip = new TooltipDescription(_localization.GetText("LevelEditor/Tool/DrawTheme"));
            _settings.DrawWaterButton.Tooltip = new TooltipDescription(_localization.GetText("LevelEditor/Tool/DrawWater"));
            _settings.SelectMapEntityButton.Tooltip = new TooltipDescription(_localization.GetText("LevelEditor/Tool/SelectMapEntity"));
        }

        private void HandleToolStarted(Tool tool)
        {
            // Every button is made interactable first, and then the active tool's button is
            // disabled, so the current tool's button is the one that cannot be clicked again.
            // Tools mapped to null have no button to change.
            for (int i = 0; i < _allTools.Length; i++)
            {
                IUIButton button = ToolToButton(_allTools[i]);
                if (button != null)
                    button.Interactable = true;
            }
            
            IUIButton activeButton = ToolToButton(tool);
            if (activeButton != null)
                activeButton.Interactable = false;
        }

        private IUIButton ToolToButton(Tool tool)
        {
            // Maps a tool to its button, or to null for tools without one. Any Tool value without
            // a case throws. Because HandleToolStarted walks every enum value, a new tool with no
            // case here makes every tool change throw.
            switch (tool)
            {
                case Tool.Camera: return _settings.CameraButton;
                case Tool.DrawTile: return _settings.DrawTileButton;
                case Tool.DrawCustomType: return _settings.DrawCustomTypeButton;
                case Tool.DrawHeight: return _settings.DrawHeightButton;
                case Tool.DrawDecoration: return _settings.DrawDecorationButton;
                case Tool.DrawStandaloneDecoration: return _settings.DrawStandaloneDecorationButton;
                case Tool.DrawEffect: return _settings.DrawEffectButton;
                case Tool.DrawRoad: return _settings.DrawRoadButton;
                case Tool.DrawMapEntity: return _settings.DrawMapEntity;
                case Tool.DrawTheme: return _settings.DrawThemeButton;
                case Tool.DrawWater: return _settings.DrawWaterButton;
                case Tool.None: return null;
                case Tool.New: return null;
                case Tool.SelectMapEntity: return _settings.SelectMapEntityButton;
                case Tool.DrawBridge: return null;
                default: throw new NotImplementedException("Missing button conversion for the " + tool.ToString() + " tool!");
            }
        }

        /// <summary>
        /// Abstracts the button set so ToolboxUI works through IUIButton rather than concrete
        /// components.
        /// </summary>
        public interface ISettings
        {
            IUIButton CameraButton { get; }
            IUIButton DrawTileButton { get; }
            IUIButton DrawCustomTypeButton { get; }
            IUIButton DrawHeightButton { get; }
            IUIButton DrawDecorationButton { get; }
            IUIButton DrawStandaloneDecorationButton { get; }
            IUIButton DrawEffectButton { get; }
            IUIButton DrawMapEntity { get; }
            IUIButton DrawThemeButton { get; }
            IUIButton SelectMapEntityButton { get; }
            IUIButton DrawRoadButton { get; }
            IUIButton DrawWaterButton { get; }
        }

        /// <summary>
        /// Inspector-assigned implementation, where each serialized UIButton is exposed as
        /// IUIButton through the matching property.
        /// </summary>
        [Serializable]
        public class SerializableSettings : ISettings
        {
            [SerializeField] private UIButton _cameraButton;
            [SerializeField] private UIButton _drawTileButton;
            [SerializeField] private UIButton _drawCustomTypeButton;
            [SerializeField] private UIButton _drawHeightButton;
            [SerializeField] private UIButton _drawDecorationButton;
            [SerializeField] private UIButton _drawStandaloneDecorationButton;
            [SerializeField] private UIButton _drawEffectButton;
            [SerializeField] private UIButton _drawRoadButton;
            [SerializeField] private UIButton _drawMapEntity;
            [SerializeField] private UIButton _drawTheme;
            [SerializeField] private UIButton _selectMapEntity;
            [SerializeField] private UIButton _drawWater;

            public IUIButton CameraButton => _cameraButton;
            public IUIButton DrawTileButton => _drawTileButton; 
            public IUIButton DrawCustomTypeButton => _drawCustomTypeButton;
            public IUIButton DrawHeightButton => _drawHeightButton;
            public IUIButton DrawDecorationButton => _drawDecorationButton;
            public IUIButton DrawStandaloneDecorationButton => _drawStandaloneDecorationButton;
            public IUIButton DrawEffectButton => _drawEffectButton;
            public IUIButton DrawRoadButton => _drawRoadButton;
            public IUIButton DrawMapEntity => _drawMapEntity;
            public IUIButton DrawThemeButton => _drawTheme;
            public IUIButton SelectMapEntityButton => _selectMapEntity;
            public IUIButton DrawWaterButton => _drawWater;
        }
    }
}
