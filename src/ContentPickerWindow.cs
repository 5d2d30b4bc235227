/*
 * Drives the level editor's content picker: a row of tool buttons, a draw/erase/pick mode row,
 * brush size and terrain height sliders, and a pooled grid of buttons listing the values the
 * active drawing tool can take. Zenject calls Initialize to wire events, Tick each frame until the
 * toolbox can supply the tile tool, and Dispose to unwire them. Every rebuild goes through
 * Refresh, which picks a Setup method for the tool. That method hides the old view, shows the
 * sections it needs and spawns one button per selectable value. Clicking a button writes the value
 * to the tool, switches the toolbox to that tool if needed, and calls Refresh again. Buttons move
 * between _activeButtons and the _freeButtons pool through Spawn and Despawn, so they are reused
 * rather than destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Fennelia.Cartography;
using Fennelia.GameConfig;
using Fennelia.Utilities;
using QFSW.QC;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Map;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class ContentPickerWindow : IInitializable, IDisposable, ITickable
    {
        #region Serialized Fields
        /// <summary>
        /// Scene references and layout sizes set in the inspector; the window only reads them and
        /// toggles their visibility.
        /// </summary>
        [Serializable]
        public class Settings
        {
            public UITransform PoolParent;
            public ContentPickerWindowButton ButtonPrefab;
            public UITextMesh CategoriesText;
            public UITextMesh ObjectsText;

            public UITransform CategoriesContainer;
            public UITransform ObjectsContainer;

            public GridLayoutGroup ObjectsGridLayout;


            public UITransform GeneralSettingsContainer;
            public UISlider TerrainHeightSlider;
            public UISlider BrushSizeSlider;

            public UITransform SettingsButtonContainer;
            public UIButton DrawButton;
            public UIButton EraseButton;
            public UIButton PickButton;

            [Header("ToolButtons")]
            public UIButton DrawEffectButton;
            public UIButton DrawHeightButton;
            public UIButton DrawThemeButton;
            public UIButton DrawRoadButton;
            public UIButton DrawBridgeButton;
            public UIButton DrawStandaloneDecorationButton;
            public UIButton DrawWaterButton;
            public UIButton DrawTileButton;
            public UIButton DrawDecorationButton;
            public UIButton DrawMapEntitiesButton;
            public UIButton SelectMapEntitiesButton;


            /// <summary>
            /// Cell size for text-only value buttons; DespawnCurrentView restores this size before
            /// every rebuild.
            /// </summary>
            public int GridLayoutWidth = 300;
            public int GridLayoutHeight = 60;
            /// <summary>
            /// Larger cell size used only by the map entity view, and also passed as the preview
            /// size in SetupEntityTool.
            /// </summary>
            public int MapEntityGridLayoutWidth = 200;
            public int MapEntityGridLayoutHeight = 200;
        }
        
        /// <summary>
        /// Lowest decoration brush index offered, chosen by the facade's current context in
        /// SetupDrawDecorationTool.
        /// </summary>
        private static class DecorationSettings
        {
            public static int MinAdventureIndex = 1;
            public static int MinBattleIndex = 3;
        }
        #endregion

        private Settings _settings = null;
        private IToolbox _toolbox = null;
        private ILocalizationHandler _localization = null;
        private IMapEntityManifest _manifest = null;
        private IClientSettings _clientSettings = null;
        private ILevelEditorFacade _facade = null;
        private ICartographyVisualManifest _cartographyManifest = null;
        private readonly LevelEditorTooltipUtility _tooltipUtility = null;
        private readonly DiContainer _container = null;
        private readonly IGameConfig _gameConfig = null;

        /// <summary>
        /// Remembered across rebuilds so the entity view reopens on the last chosen category;
        /// SetupEntityTool replaces it if it is not among the valid categories.
        /// </summary>
        private MapEntityCategory _currentMapEntityCategory = MapEntityCategory.Terrain;
        private IThemeVisualManifest[] _themes = null;
        /// <summary>
        /// Tool whose view is shown; set only by the cases handled in Refresh, and read by the mode
        /// and brush handlers to find the tool to change.
        /// </summary>
        private Tool _currentTool;
        /// <summary>
        /// Value tool whose OnToolChanged is hooked; Refresh unhooks it before rebuilding, so at
        /// most one such tool is hooked at a time.
        /// </summary>
        private IDrawValueTool _currentValueTool = null;

        /// <summary>
        /// Guards Tick so the first Refresh happens once, after the toolbox can return the tile
        /// tool.
        /// </summary>
        private bool _isInitialized = false;
        /// <summary>
        /// Pool state: buttons on screen now, and hidden buttons waiting under PoolParent for
        /// reuse.
        /// </summary>
        private List<ContentPickerWindowButton> _activeButtons = new List<ContentPickerWindowButton>();
        private Queue<ContentPickerWindowButton> _freeButtons = new Queue<ContentPickerWindowButton>();

        public ContentPickerWindow(Settings settings, IToolbox toolbox, ILocalizationHandler localization, IMapEntityManifest manifest, IClientSettings clientSettings, ILevelEditorFacade facade, ICartographyVisualManifest cartographyManifest, LevelEditorTooltipUtility tooltipUtility, DiContainer container, IGameConfig gameConfig)
        {
            _settings = settings;
            _toolbox = toolbox;
            _localization = localization;
            _manifest = manifest;
            _clientSettings = clientSettings;
            _facade = facade;
            _cartographyManifest = cartographyManifest;
            _tooltipUtility = tooltipUtility;
            _container = container;
            _gameConfig = gameConfig;

            // Read once here; SetupDrawThemeTool uses indices into this array as theme values.
            _themes = _cartographyManifest.AllThemes;
        }

        public void Initialize()
        {
            // Brush size slider limits and values are both set to the range 1 to 8.
            _settings.BrushSizeSlider.SliderMinLimit = 1;
            _settings.BrushSizeSlider.SliderMaxLimit = 8;
            _settings.BrushSizeSlider.SliderMinValue = 1;
            _settings.BrushSizeSlider.SliderMaxValue = 8;

            // Terrain height slider range is 0 to 8.
            _settings.TerrainHeightSlider.SliderMinValue = 0;
            _settings.TerrainHeightSlider.SliderMaxValue = 8;

            // Each subscription made here is removed in Dispose in the same groups.
            _settings.DrawButton.OnClicked += HandleDrawButtonClicked;
            _settings.EraseButton.OnClicked += HandleEraseButtonClicked;
            _settings.PickButton.OnClicked += HandlePickButtonClicked;
            _settings.BrushSizeSlider.OnSliderValueChanged += HandleBrushSizeSliderChanged;
            _settings.TerrainHeightSlider.OnSliderValueChanged += HandleTerrainHeightChanged;
            _toolbox.OnToolStarted += HandleToolStarted;

            // Mode buttons show a localized tooltip from the given text key.
            _settings.DrawButton.SetDetails(new PlainTextDetails { TextKey = "LevelEditor/Tool/Mode/Draw" });
            _settings.EraseButton.SetDetails(new PlainTextDetails { TextKey = "LevelEditor/Tool/Mode/Erase" });
            _settings.PickButton.SetDetails(new PlainTextDetails { TextKey = "LevelEditor/Tool/Mode/Pick" });
            _settings.DrawEffectButton.OnClicked += HandleDrawEffectButtonClicked;
            _settings.DrawHeightButton.OnClicked += HandleDrawHeightButtonClicked;
            _settings.DrawThemeButton.OnClicked += HandleDrawThemeButtonClicked;
            _settings.DrawRoadButton.OnClicked += HandleDrawRoadButtonClicked;
            _settings.DrawBridgeButton.OnClicked += HandleDrawBridgeButtonClicked;
            _settings.DrawStandaloneDecorationButton.OnClicked += HandleDrawStandaloneDecorationButtonClicked;
            _settings.DrawWaterButton.OnClicked += HandleDrawWaterButtonClicked;
            _settings.DrawTileButton.OnClicked += HandleDrawTileButtonClicked;
            _settings.DrawDecorationButton.OnClicked += HandleDrawDecorationButtonClicked;
            _settings.DrawMapEntitiesButton.OnClicked += HandleDrawMapEntitiesButtonClicked;
            
            // Tooltip keys are built from the enum name, e.g. Tool.DrawRoad gives
            // "LevelEditor/Tool/DrawRoad".
            SetButtonTooltip(_settings.DrawEffectButton, Tool.DrawEffect);
            SetButtonTooltip(_settings.DrawHeightButton, Tool.DrawHeight);
            SetButtonTooltip(_settings.DrawThemeButton, Tool.DrawTheme);
            SetButtonTooltip(_settings.DrawRoadButton, Tool.DrawRoad);
            SetButtonTooltip(_settings.DrawBridgeButton, Tool.DrawBridge);
            SetButtonTooltip(_settings.DrawStandaloneDecorationButton, Tool.DrawStandaloneDecoration);
            SetButtonTooltip(_settings.DrawWaterButton, Tool.DrawWater);
            SetButtonTooltip(_settings.DrawTileButton, Tool.DrawTile);
            SetButtonTooltip(_settings.DrawDecorationButton, Tool.DrawDecoration);
            SetButtonTooltip(_settings.DrawMapEntitiesButton, Tool.DrawMapEntity);
        }

        /// <summary>
        /// Polled every frame, but it only acts once. It waits until the toolbox returns a tile
        /// tool, then shows that tool's view. Later rebuilds come from HandleToolStarted and
        /// HandleCurrentValueToolChanged.
        /// </summary>
        public void Tick()
        {
            if (!_isInitialized && _toolbox.GetTool(Tool.DrawTile) != null)
            {
                _isInitialized = true;
                Refresh(Tool.DrawTile);
            }
        }

        /// <summary>
        /// Removes the handlers added in Initialize and the one Refresh added to the current value
        /// tool.
        /// </summary>
        public void Dispose()
        {
            _settings.DrawButton.OnClicked -= HandleDrawButtonClicked;
            _settings.EraseButton.OnClicked -= HandleEraseButtonClicked;
            _settings.PickButton.OnClicked -= HandlePickButtonClicked;
            _settings.BrushSizeSlider.OnSliderValueChanged -= HandleBrushSizeSliderChanged;
            _settings.TerrainHeightSlider.OnSliderValueChanged -= HandleTerrainHeightChanged;
            _toolbox.OnToolStarted -= HandleToolStarted;

            _settings.DrawEffectButton.OnClicked -= HandleDrawEffectButtonClicked;
            _settings.DrawHeightButton.OnClicked -= HandleDrawHeightButtonClicked;
            _settings.DrawThemeButton.OnClicked -= HandleDrawThemeButtonClicked;
            _settings.DrawRoadButton.OnClicked -= HandleDrawRoadButtonClicked;
            _settings.DrawBridgeButton.OnClicked -= HandleDrawBridgeButtonClicked;
            _settings.DrawStandaloneDecorationButton.OnClicked -= HandleDrawStandaloneDecorationButtonClicked;
            _settings.DrawWaterButton.OnClicked -= HandleDrawWaterButtonClicked;
            _settings.DrawTileButton.OnClicked -= HandleDrawTileButtonClicked;
            _settings.DrawDecorationButton.OnClicked -= HandleDrawDecorationButtonClicked;
            _settings.DrawMapEntitiesButton.OnClicked -= HandleDrawMapEntitiesButtonClicked;

            if (_currentValueTool != null)
            {
                _currentValueTool.OnToolChanged -= HandleCurrentValueToolChanged;
            }
        }

        #region Refreshing
        /// <summary>
        /// Rebuilds the whole picker for the given tool. Cases not listed in the switch leave the
        /// view and _currentTool as they were, but still update the toolbar buttons and re-hook the
        /// value tool for _currentTool. Setup methods receive the toolbox tool cast with as, so
        /// they get null if the toolbox returns another type.
        /// </summary>
        private void Refresh(Tool tool)
        {
            // Unhook first; the block at the end hooks again, so repeated refreshes never stack
            // handlers.
            if (_currentValueTool != null)
            {
                _currentValueTool.OnToolChanged -= HandleCurrentValueToolChanged;
            }

            switch (tool)
            {
                case Tool.DrawTile:
                    _currentTool = tool;
                    SetupDrawTileTool(_toolbox.GetTool(Tool.DrawTile) as IDrawTileTool);
                    break;
                case Tool.DrawCustomType:
                    _currentTool = tool;
                    SetupDrawCustomTypeTool(_toolbox.GetTool(Tool.DrawCustomType) as IDrawCustomTypeTool);
                    break;

                case Tool.DrawHeight:
                    _currentTool = tool;
                    SetupDrawHeightTool(_toolbox.GetTool(Tool.DrawHeight) as IDrawHeightTool);
                    break;

                case Tool.DrawDecoration:
                    _currentTool = tool;
                    SetupDrawDecorationTool(_toolbox.GetTool(Tool.DrawDecoration) as IDrawDecorationTool);
                    break;

                case Tool.DrawEffect:
                    _currentTool = tool;
                    SetupDrawEffectTool(_toolbox.GetTool(Tool.DrawEffect) as IDrawEffectTool);
                    break;

                case Tool.DrawMapEntity:
                    _currentTool = tool;
                    SetupEntityTool(_toolbox.GetTool(Tool.DrawMapEntity) as IDrawMapEntityTool);
                    break;

                case Tool.DrawTheme:
                    _currentTool = tool;
                    SetupDrawThemeTool(_toolbox.GetTool(Tool.DrawTheme) as IDrawThemeTool);
                    break;

                case Tool.DrawRoad:
                    _currentTool = tool;
                    SetupDrawRoadTool(_toolbox.GetTool(Tool.DrawRoad) as IDrawRoadTool);
                    break;

                case Tool.DrawBridge:
                    _currentTool = tool;
                    SetupDrawBridgeTool(_toolbox.GetTool(Tool.DrawBridge) as IDrawBridgeTool);
                    break;

                case Tool.DrawWater:
                    _currentTool = tool;
                    SetupDrawWaterTool(_toolbox.GetTool(Tool.DrawWater) as IDrawWaterTool);
                    break;

                case Tool.DrawStandaloneDecoration:
                    _currentTool = tool;
                    SetupDrawStandaloneDecorationTool(_toolbox.GetTool(Tool.DrawStandaloneDecoration) as IDrawStandaloneDecorationTool);
                    break;
            }

            // The button for the tool being shown is disabled so it reads as the selected one. For
            // a tool with no toolbar button, such as DrawCustomType, all of them stay clickable.
            _settings.DrawEffectButton.Interactable = tool != Tool.DrawEffect;
            _settings.DrawHeightButton.Interactable = tool != Tool.DrawHeight;
            _settings.DrawThemeButton.Interactable = tool != Tool.DrawTheme;
            _settings.DrawRoadButton.Interactable = tool != Tool.DrawRoad;
            _settings.DrawBridgeButton.Interactable = tool != Tool.DrawBridge;
            _settings.DrawStandaloneDecorationButton.Interactable = tool != Tool.DrawStandaloneDecoration;
            _settings.DrawWaterButton.Interactable = tool != Tool.DrawWater;
            _settings.DrawTileButton.Interactable = tool != Tool.DrawTile;
            _settings.DrawDecorationButton.Interactable = tool != Tool.DrawDecoration;
            _settings.DrawMapEntitiesButton.Interactable = tool != Tool.DrawMapEntity;

            // Looks up the tool for _currentTool, not the argument, so an unlisted tool re-hooks
            // the tool already on screen.
            if (_toolbox.GetTool(_currentTool) is IDrawValueTool drawValueTool)
            {
                _currentValueTool = drawValueTool;
                _currentValueTool.OnToolChanged += HandleCurrentValueToolChanged;
            }
        }

        /// <summary>
        /// Tile types run from 1 to 4 in the Adventure context and 1 to 5 otherwise. A stored value
        /// outside that range is reset to 1. For example, value 7 in a battle map becomes 1, and
        /// five buttons are spawned with keys "LevelEditor/Type/1" to "LevelEditor/Type/5".
        /// </summary>
        private void SetupDrawTileTool(IDrawTileTool drawTileTool)
        {
            DespawnCurrentView();
            _settings.GeneralSettingsContainer.Active = true;
            _settings.SettingsButtonContainer.Active = true;
            _settings.BrushSizeSlider.Active = true;
            RefreshBrushSizeValue();

            _settings.ObjectsText.Text = _localization.GetText("LevelEditor/Tiles");

            int toolMax = _facade.CurrentContext == ContextIdentifier.Adventure ? 4 : 5;
            int toolMin = 1;
            if (drawTileTool.Value < toolMin || drawTileTool.Value > toolMax)
            {
                drawTileTool.Value = toolMin;
            }

            for (int i = toolMin; i <= toolMax; i++)
            {
                // Copy of the loop counter; a for loop shares one variable across iterations, so
                // without it every click lambda would see the final value.
                int currentIndex = i;
                string text = "LevelEditor/Type/" + currentIndex;
                UIButton button = (UIButton)Spawn(text, _settings.ObjectsContainer);
                // The button for the selected value is disabled to show the current choice.
                button.Interactable = drawTileTool.Value != currentIndex;
                // Clicking sets the value, switches the toolbox tool only when it differs, then
                // rebuilds so the disabled button moves to the new choice.
                button.OnClicked += () =>
                {
                    drawTileTool.Value = currentIndex;

                    if (_toolbox.Tool != Tool.DrawTile)
                    {
                        _toolbox.Tool = Tool.DrawTile;
                    }

                    Refresh(Tool.DrawTile);
                };
            }
        }

        private void SetupDrawCustomTypeTool(IDrawCustomTypeTool drawCustomTypeTool)
        {
            DespawnCurrentView();
            _settings.GeneralSettingsContainer.Active = true;
            _settings.SettingsButtonContainer.Active = true;
            _settings.BrushSizeSlider.Active = true;
            RefreshBrushSizeValue();

            _settings.ObjectsText.Text = _localization.GetText("LevelEditor/CustomTypes");

            // Custom types run from 0 to Length inclusive, one more than the array length. With 3
            // custom types, the buttons are 0, 1, 2 and 3, and a value of 4 is reset to 0.
            int toolMax = _cartographyManifest.CustomTypes.Length;
            if (drawCustomTypeTool.Value < 0 || drawCustomTypeTool.Value > toolMax)
            {
                drawCustomTypeTool.Value = 0;
            }

            for (int i = 0; i <= toolMax; i++)
            {
                int currentIndex = i;
                string text = "LevelEditor/CustomType/" + currentIndex;
                UIButton button = (UIButton)Spawn(text, _settings.ObjectsContainer);
                button.Interactable = drawCustomTypeTool.Value != currentIndex;
                button.OnClicked += () =>
                {
                    drawCustomTypeTool.Value = currentIndex;

                    if (_toolbox.Tool != Tool.DrawCustomType)
                    {
                        _toolbox.Tool = Tool.DrawCustomType;
                    }

                    Refresh(Tool.DrawCustomType);
                };
            }
        }

        /// <summary>
        /// Height has no value buttons and no mode buttons; only the two sliders and the general
        /// settings are shown, and the objects header is blanked.
        /// </summary>
        private void SetupDrawHeightTool(IDrawHeightTool drawHeightTool)
        {
            DespawnCurrentView();
            _settings.TerrainHeightSlider.Active = true;
            _settings.BrushSizeSlider.Active = true;
            _settings.GeneralSettingsContainer.Active = true;
            RefreshBrushSizeValue();

            _settings.ObjectsText.Text = string.Empty;

            // Set the active value.
            if (drawHeightTool.Value != (int)_settings.TerrainHeightSlider.SliderValue)
            {
                // The slider is written only when it differs from the tool's value; the cast to
                // int compares whole heights.
                _settings.TerrainHeightSlider.SliderValue = drawHeightTool.Value;
            }

            UpdateTerrainHeightText();
        }

        private void SetupDrawDecorationTool(IDrawDecorationTool drawDecorationTool)
        {
            DespawnCurrentView();
            _settings.GeneralSettingsContainer.Active = true;
            _settings.SettingsButtonContainer.Active = true;
            _settings.BrushSizeSlider.Active = true;
            RefreshBrushSizeValue();

            _settings.ObjectsText.Text = _localization.GetText("LevelEditor/Decorations");

            // The minimum depends on context and the maximum comes from the render manifest's
            // decoration brush count, both inclusive. With a count of 6 in a battle, indices 3 to
            // 6 give four buttons with keys like "LevelEditor/Decorations/Battle/3".
            int toolMin = _facade.CurrentContext == ContextIdentifier.Adventure ? DecorationSettings.MinAdventureIndex : DecorationSettings.MinBattleIndex;
            int toolMax = _facade.Render.manifest.decorationBrushesCount;

            string text = _facade.CurrentContext == ContextIdentifier.Adventure ? "Adventure" : "Battle";
            if (drawDecorationTool.Value < toolMin || drawDecorationTool.Value > toolMax)
            {
                drawDecorationTool.Value = toolMin;
            }

            for (int i = toolMin; i <= toolMax; i++)
            {
                string name = "LevelEditor/Decorations/" + text + "/" + i;
                int currentIndex = i;
                UIButton button = (UIButton)Spawn(name, _settings.ObjectsContainer);
                button.Interactable = drawDecorationTool.Value != currentIndex;
                button.OnClicked += () =>
                {
                    drawDecorationTool.Value = currentIndex;

                    if (_toolbox.Tool != Tool.DrawDecoration)
                    {
                        _toolbox.Tool = Tool.DrawDecoration;
                    }

                    Refresh(Tool.DrawDecoration);
                };
            }
        }

        private void SetupDrawEffectTool(IDrawEffectTool drawEffectTool)
        {
            this.DespawnCurrentView();
            this._settings.GeneralSettingsContainer.Active = true;
            this._settings.SettingsButtonContainer.Active = true;
            this._settings.BrushSizeSlider.Active = true;
            this.RefreshBrushSizeValue();

            // Effect brushes run from 1 to the manifest's effect brush count. With a count of 0,
            // the value is reset to 1 and no buttons are spawned.
            int min = 1;
            int max = _facade.Render.manifest.effectBrushCount;

            this._settings.ObjectsText.Text = this._localization.GetText("LevelEditor/Effects");
            if (drawEffectTool.Value < min || drawEffectTool.Value > max)
            {
                drawEffectTool.Value = min;
            }

            for (int i = min; i <= max; i++)
            {
                string name = "LevelEditor/Effects/" + i;
                int currentIndex = i;
                UIButton button = (UIButton) this.Spawn(name, this._settings.ObjectsContainer);
                button.Interactable = drawEffectTool.Value != currentIndex;
                button.OnClicked += () =>
                {
                    drawEffectTool.Value = currentIndex;

                    if (_toolbox.Tool != Tool.DrawEffect)
                    {
                        _toolbox.Tool = Tool.DrawEffect;
                    }

                    Refresh(Tool.DrawEffect);
                };
            }
        }

        private void SetupDrawRoadTool(IDrawRoadTool drawRoadTool)
        {
            DespawnCurrentView();
            _settings.GeneralSettingsContainer.Active = true;
            _settings.SettingsButtonContainer.Active = true;
            _settings.BrushSizeSlider.Active = true;
            RefreshBrushSizeValue();

            _settings.ObjectsText.Text = _localization.GetText("LevelEditor/Roads");

            // Two road types: max works out to 2, so buttons 1 and 2.
            int min = 1;
            int max = min + 2 - 1;

            if (drawRoadTool.Value < min || drawRoadTool.Value > max)
            {
                drawRoadTool.Value = min;
            }

            for (int i = min; i <= max; i++)
            {
                string name = string.Format("LevelEditor/Roads/{0}", i);
                int currentIndex = i;
                var button = (UIButton)Spawn(name, _settings.ObjectsContainer);
                button.Interactable = drawRoadTool.Value != currentIndex;
                button.OnClicked += () =>
                {
                    drawRoadTool.Value = currentIndex;

                    if (_toolbox.Tool != Tool.DrawRoad)
                    {
                        _toolbox.Tool = Tool.DrawRoad;
                    }

                    Refresh(Tool.DrawRoad);
                };
            }
        }

        private void SetupDrawBridgeTool(IDrawBridgeTool drawBridgeTool)
        {
            DespawnCurrentView();
            _settings.GeneralSettingsContainer.Active = true;
            _settings.SettingsButtonContainer.Active = true;
            _settings.BrushSizeSlider.Active = true;
            RefreshBrushSizeValue();

            _settings.ObjectsText.Text = _localization.GetText("LevelEditor/Bridges");

            // Two bridge types, 1 and 2, same scheme as roads.
            int min = 1;
            int max = min + 2 - 1;

            if (drawBridgeTool.Value < min || drawBridgeTool.Value > max)
            {
                drawBridgeTool.Value = min;
            }

            for (int i = min; i <= max; i++)
            {
                string name = string.Format("LevelEditor/Bridges/{0}", i);
                int currentIndex = i;
                var button = (UIButton)Spawn(name, _settings.ObjectsContainer);
                button.Interactable = drawBridgeTool.Value != currentIndex;
                button.OnClicked += () =>
                {
                    drawBridgeTool.Value = currentIndex;

                    if (_toolbox.Tool != Tool.DrawBridge)
                    {
                        _toolbox.Tool = Tool.DrawBridge;
                    }

                    Refresh(Tool.DrawBridge);
                };
            }
        }

        private void SetupDrawWaterTool(IDrawWaterTool drawWaterTool)
        {
            DespawnCurrentView();
            _settings.GeneralSettingsContainer.Active = true;
            _settings.SettingsButtonContainer.Active = true;
            _settings.BrushSizeSlider.Active = true;
            RefreshBrushSizeValue();

            _settings.ObjectsText.Text = _localization.GetText("LevelEditor/Water");

            int min = 1;
            // Three water types: max works out to 3, so buttons 1 to 3.
            int max = min + 3 - 1;

            if (drawWaterTool.Value < min || drawWaterTool.Value > max)
            {
                drawWaterTool.Value = min;
            }

            for (int i = min; i <= max; i++)
            {
                string name = string.Format("LevelEditor/Water/{0}", i);
                int currentIndex = i;
                var button = (UIButton)Spawn(name, _settings.ObjectsContainer);
                button.Interactable = drawWaterTool.Value != currentIndex;
                button.OnClicked += () =>
                {
                    drawWaterTool.Value = currentIndex;

                    if (_toolbox.Tool != Tool.DrawWater)
                    {
                        _toolbox.Tool = Tool.DrawWater;
                    }

                    Refresh(Tool.DrawWater);
                };
            }
        }

        private void SetupDrawStandaloneDecorationTool(IDrawStandaloneDecorationTool standaloneDecorationTool)
        {
            DespawnCurrentView();
            _settings.GeneralSettingsContainer.Active = true;
            _settings.SettingsButtonContainer.Active = true;
            _settings.BrushSizeSlider.Active = true;
            RefreshBrushSizeValue();

            _settings.ObjectsText.Text = _localization.GetText("LevelEditor/StandaloneDecorations");

            // Standalone decorations run from 1 to the manifest count, inclusive.
            int min = 1;
            int max = _facade.Render.manifest.standaloneDecorationBrushesCount;

            if (standaloneDecorationTool.Value < min || standaloneDecorationTool.Value > max)
            {
                standaloneDecorationTool.Value = min;
            }

            for (int i = min; i <= max; i++)
            {
                string name = "LevelEditor/StandaloneDecorations/" + i;
                int currentIndex = i;
                var button = (UIButton)Spawn(name, _settings.ObjectsContainer);
                button.Interactable = standaloneDecorationTool.Value != currentIndex;
                button.OnClicked += () =>
                {
                    standaloneDecorationTool.Value = currentIndex;

                    if (_toolbox.Tool != Tool.DrawStandaloneDecoration)
                    {
                        _toolbox.Tool = Tool.DrawStandaloneDecoration;
                    }

                    Refresh(Tool.DrawStandaloneDecoration);
                };
            }
        }

        private void SetupDrawThemeTool(IDrawThemeTool drawThemeTool)
        {
            DespawnCurrentView();
            _settings.GeneralSettingsContainer.Active = true;
            _settings.SettingsButtonContainer.Active = true;
            _settings.BrushSizeSlider.Active = true;
            RefreshBrushSizeValue();

            _settings.ObjectsText.Text = _localization.GetText("LevelEditor/Themes");

            // Theme values are zero-based indices into _themes. An out-of-range value is reset to
            // 0, which is also the result when there are no themes and no buttons.
            if (drawThemeTool.Value < 0 || drawThemeTool.Value >= _themes.Length)
            {
                drawThemeTool.Value = 0;
            }

            for (int i = 0; i < _themes.Length; i++)
            {
                var theme = _themes[i];
                // The theme's NameKey is passed to Spawn, which localizes it for the button label.
                string name = theme.NameKey;
                int currentIndex = i;
                var button = (UIButton)Spawn(name, _settings.ObjectsContainer);
                button.Interactable = drawThemeTool.Value != currentIndex;
                button.OnClicked += () =>
                {
                    drawThemeTool.Value = currentIndex;

                    if (_toolbox.Tool != Tool.DrawTheme)
                    {
                        _toolbox.Tool = Tool.DrawTheme;
                    }

                    Refresh(Tool.DrawTheme);
                };
            }
        }

        /// <summary>
        /// The entity view adds a category column and uses larger preview cells. The brush size
        /// slider is not shown here. Categories are built first, because the chosen category
        /// decides which entities are listed.
        /// </summary>
        private void SetupEntityTool(IDrawMapEntityTool entityTool)
        {
            DespawnCurrentView();
            _settings.CategoriesContainer.Active = true;
            _settings.CategoriesText.Active = true;
            _settings.GeneralSettingsContainer.Active = true;
            _settings.SettingsButtonContainer.Active = true;
            _settings.ObjectsGridLayout.cellSize = new Vector3(_settings.MapEntityGridLayoutWidth, _settings.MapEntityGridLayoutHeight);

            // Four button categories are left out, and the rest are sorted by their localized
            // names, so the order follows the UI language.
            var categories = _manifest
                .GetAllValidCategories(_gameConfig, _clientSettings.Debug.ContentProfile)
                .Where(x => x != MapEntityCategory.GenericButtons && x != MapEntityCategory.LandmarkButtons &&
          x != MapEntityCategory.MapEntityButtons && x != MapEntityCategory.SpecialObjects)
                .OrderBy(x => _localization.GetText($"MapEntities/Category/{x}"))
                .ToArray();
            // If the remembered category is not valid now, fall back to the first one; with no
            // categories, FirstOrDefault gives the enum's default value.
            if (!categories.Contains(_currentMapEntityCategory))
            {
                _currentMapEntityCategory = categories.FirstOrDefault();
            }

            // Each foreach iteration has its own category variable, so the click lambda needs no
            // extra copy.
            foreach (var category in categories)
            {
                var button = (UIButton)Spawn($"MapEntities/Category/{category}", _settings.CategoriesContainer);
                button.Interactable = _currentMapEntityCategory != category;
                button.OnClicked += () =>
                {
                    // A category click changes only the window's own field, then rebuilds to list
                    // that category's entities.
                    _currentMapEntityCategory = category;

                    if (_toolbox.Tool != Tool.DrawMapEntity)
                    {
                        _toolbox.Tool = Tool.DrawMapEntity;
                    }

                    Refresh(Tool.DrawMapEntity);
                };
            }

            _settings.ObjectsText.Text = _localization.GetText("LevelEditor/Entities");

            // Deprecated blueprints and those not available for the current game config and debug
            // content profile are skipped; the rest are sorted by localized name.
            var entities = _manifest.GetAllBlueprints(_currentMapEntityCategory)
                .Where(x => !x.HasComponentBlueprint<DeprecatedComponent>() && x.IsAvailable(_gameConfig, _clientSettings.Debug.ContentProfile))
                .OrderBy(x => _localization.GetText(x.NameKey))
                .ToArray();
            foreach (var entity in entities)
            {
                // Spawn gives plain-text details; they are replaced below by richer entity details
                // for the tooltip.
                ContentPickerWindowButton button = Spawn(entity.NameKey, _settings.ObjectsContainer);

                LevelEditorMapEntityDetails details = new()
                {
                    Title = _localization.GetText(entity.NameKey)
                };

                // A temporary editor entity with no children, built only so the tooltip utility
                // can read information from the blueprint.
                LevelEditorMapEntity levelEditorEntity = new()
                {
                    Blueprint = entity,
                    ChildEntities = new ILevelEditorMapEntity[0],
                    Format = new MapEntityFormat(0, 0, entity.Id, null, "")
                };

                _tooltipUtility.AddMapEntityInformation(details, levelEditorEntity);

                button.SetDetails(details);

                // The preview prefers the editor prefab and falls back to the default prefab;
                // entities with neither keep a text-only button.
                var view = entity.GetComponentBlueprint<ViewComponent>();

                if (view != null)
                {
                    if ((view._editorPrefab != null) || (view._defaultPrefab != null))
                    {
                        var prefab = (view._editorPrefab != null) ? view._editorPrefab : view._defaultPrefab;
                        button.GeneratePreview(prefab, _settings.MapEntityGridLayoutWidth, _settings.MapEntityGridLayoutHeight);
                        
                        if (button.TextMesh != null)
                        {
                            // The label moves to the bottom so it does not cover the preview;
                            // Despawn puts it back to center before reuse.
                            button.TextMesh.alignment = TMPro.TextAlignmentOptions.Bottom;
                        }
                    }
                }

                // Entity selection is keyed by blueprint Id rather than by list position.
                button.Interactable = entityTool.Value != entity.Id;
                button.OnClicked += () =>
                {
                    entityTool.Value = entity.Id;

                    if (_toolbox.Tool != Tool.DrawMapEntity)
                    {
                        _toolbox.Tool = Tool.DrawMapEntity;
                    }

                    Refresh(Tool.DrawMapEntity);
                };
            }
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// The mode buttons change the tool currently shown; if it is not a value tool, nothing
        /// happens.
        /// </summary>
        private void HandleEraseButtonClicked()
        {
            if (_toolbox.GetTool(_currentTool) is IDrawValueTool drawValueTool)
            {
                drawValueTool.Mode = DrawMode.Erase;
            }
        }

        private void HandlePickButtonClicked()
        {
            if (_toolbox.GetTool(_currentTool) is IDrawValueTool drawValueTool)
            {
                drawValueTool.Mode = DrawMode.Pick;
            }
        }

        private void HandleDrawButtonClicked()
        {
            if (_toolbox.GetTool(_currentTool) is IDrawValueTool drawValueTool)
            {
                drawValueTool.Mode = DrawMode.Draw;
            }
        }

        /// <summary>
        /// Always writes to the height tool, whatever tool is shown. The float slider value is
        /// truncated, so 3.7 becomes height 3.
        /// </summary>
        private void HandleTerrainHeightChanged(IUISlider slider)
        {
            if (_toolbox.GetTool(Tool.DrawHeight) is IDrawHeightTool heightTool)
            {
                heightTool.Value = (int)slider.SliderValue;
            }

            UpdateTerrainHeightText();
        }

        /// <summary>
        /// Size goes to the tool currently shown, so each value tool keeps its own brush size.
        /// RefreshBrushSizeValue loads that size back into the slider when the view is rebuilt.
        /// </summary>
        private void HandleBrushSizeSliderChanged(IUISlider slider)
        {
            if (_toolbox.GetTool(_currentTool) is IDrawValueTool drawValueTool)
            {
                drawValueTool.Size = (int)slider.SliderValue;
            }

            UpdateBrushSizeText();
        }

        /// <summary>
        /// Pulls the shown tool's brush size into the slider, writing only when it differs, then
        /// updates the label from the slider's value.
        /// </summary>
        private void RefreshBrushSizeValue()
        {
            var tool = _toolbox.GetTool(_currentTool);

            if (tool is IDrawValueTool drawValueTool)
            {
                // Set the active value.
                if (drawValueTool.Size != (int)_settings.BrushSizeSlider.SliderValue)
                {
                    _settings.BrushSizeSlider.SliderValue = drawValueTool.Size;
                }
            }

            UpdateBrushSizeText();
        }

        /// <summary>
        /// Raised by the hooked value tool; rebuilds the same tool's view so the selected button
        /// matches its new value.
        /// </summary>
        private void HandleCurrentValueToolChanged()
        {
            Refresh(_currentTool);
        }

        /// <summary>
        /// Toolbox notification that a tool started; rebuilds the picker for that tool.
        /// </summary>
        private void HandleToolStarted(Tool tool)
        {
            Refresh(tool);
        }

        /// <summary>
        /// Toolbar handlers only switch the toolbox tool and do not call Refresh themselves; the
        /// view changes when Refresh next runs from an event.
        /// </summary>
        private void HandleDrawMapEntitiesButtonClicked()
        {
            if (_toolbox.Tool != Tool.DrawMapEntity)
            {
                _toolbox.Tool = Tool.DrawMapEntity;
            }
        }

        private void HandleDrawDecorationButtonClicked()
        {
            if (_toolbox.Tool != Tool.DrawDecoration)
            {
                _toolbox.Tool = Tool.DrawDecoration;
            }
        }

        private void HandleDrawTileButtonClicked()
        {
            if (_toolbox.Tool != Tool.DrawTile)
            {
                _toolbox.Tool = Tool.DrawTile;
            }
        }

        private void HandleDrawWaterButtonClicked()
        {
            if (_toolbox.Tool != Tool.DrawWater)
            {
                _toolbox.Tool = Tool.DrawWater;
            }
        }

        private void HandleDrawStandaloneDecorationButtonClicked()
        {
            if (_toolbox.Tool != Tool.DrawStandaloneDecoration)
            {
                _toolbox.Tool = Tool.DrawStandaloneDecoration;
            }
        }

        private void HandleDrawRoadButtonClicked()
        {
            if (_toolbox.Tool != Tool.DrawRoad)
            {
                _toolbox.Tool = Tool.DrawRoad;
            }
        }

        private void HandleDrawBridgeButtonClicked()
        {
            if (_toolbox.Tool != Tool.DrawBridge)
            {
                _toolbox.Tool = Tool.DrawBridge;
            }
        }

        private void HandleDrawThemeButtonClicked()
        {
            if (_toolbox.Tool != Tool.DrawTheme)
            {
                _toolbox.Tool = Tool.DrawTheme;
            }
        }

        private void HandleDrawHeightButtonClicked()
        {
            if (_toolbox.Tool != Tool.DrawHeight)
            {
                _toolbox.Tool = Tool.DrawHeight;
            }
        }

        private void HandleDrawEffectButtonClicked()
        {
            if (_toolbox.Tool != Tool.DrawEffect)
            {
                _toolbox.Tool = Tool.DrawEffect;
            }
        }

        #endregion

        #region Text Updates
        /// <summary>
        /// The label is localized with the slider's current value as a format argument.
        /// </summary>
        private void UpdateBrushSizeText()
        {
            _settings.BrushSizeSlider.Text = _localization.GetText("LevelEditor/ContentPicker/BrushSize", _settings.BrushSizeSlider.SliderValue);
        }

        /// <summary>
        /// Same as the brush label, using the terrain height slider's value.
        /// </summary>
        private void UpdateTerrainHeightText()
        {
            _settings.TerrainHeightSlider.Text = _localization.GetText("LevelEditor/ContentPicker/TerrainHeight", _settings.TerrainHeightSlider.SliderValue);
        }
        #endregion

        #region Spawning
        /// <summary>
        /// Takes a button from the pool, or instantiates one through the Zenject container under
        /// PoolParent when the pool is empty. It then activates and labels the button, tracks it as
        /// active and moves it under the given parent. Placing it as the last sibling keeps the
        /// display order the same as the spawn order.
        /// </summary>
        private ContentPickerWindowButton Spawn(string textKey, IUITransform parent)
        {
            ContentPickerWindowButton button = null;
            if (_freeButtons.Count > 0)
            {
                // Get a button from the pool, ready to go.
                button = _freeButtons.Dequeue();
            }
            else
            {
                // Create new buttons when we run out of free buttons.
                button = _container.InstantiatePrefab(_settings.ButtonPrefab, _settings.PoolParent.MonoTransform).GetComponent<ContentPickerWindowButton>();
                // Only new buttons are reset here; reused ones were already cleared by Despawn.
                button.Scale = Vector3.one;
                button.ClearPreview();
            }

            button.Active = true;
            button.Interactable = true;

            string text = _localization.GetText(textKey);
            button.Text = text;
            // Default tooltip repeats the label; callers may replace it with SetDetails
            // afterwards.
            button.SetDetails(new PlainTextDetails { Text = text });
            button.Name = "Button:" + text;
            _activeButtons.Add(button);
            button.Parent = parent;
            button.MakeLastSibling();
            return button;
        }

        /// <summary>
        /// Returns a button to the pool. Setting OnClicked to null drops every click lambda added
        /// by the Setup methods, so a reused button cannot write to a tool it no longer belongs to.
        /// </summary>
        private void Despawn(ContentPickerWindowButton button)
        {
            button.Active = false;
            button.Interactable = false;
            button.OnClicked = null;
            button.ClearPreview();
            // Removing it here keeps _activeButtons limited to buttons on screen;
            // DespawnCurrentView relies on this when it walks the list backwards.
            _activeButtons.Remove(button);

            button.Parent = _settings.PoolParent;
            button.Name = "Pooled inactive button";

            if (button.TextMesh != null)
            {
                button.TextMesh.alignment = TMPro.TextAlignmentOptions.Center;
            }

            _freeButtons.Enqueue(button);
        }
        #endregion

        #region View Manipulation
        /// <summary>
        /// Tooltip key follows the Tool enum name, matching the keys set in Initialize.
        /// </summary>
        private void SetButtonTooltip(UIButton button, Tool tool)
        {
            button.SetDetails(new PlainTextDetails { TextKey = $"LevelEditor/Tool/{tool}" });
        }

        /// <summary>
        /// Resets the view: hides every optional section so each Setup method re-enables only what
        /// it needs, restores the default cell size and sends all active buttons back to the pool.
        /// </summary>
        private void DespawnCurrentView()
        {
            _settings.CategoriesContainer.Active = false;
            _settings.CategoriesText.Active = false;
            _settings.GeneralSettingsContainer.Active = false;
            _settings.BrushSizeSlider.Active = false;
            _settings.TerrainHeightSlider.Active = false;
            _settings.SettingsButtonContainer.Active = false;
            // The grid's cell size is two-dimensional, so the z of this Vector3 is dropped.
            _settings.ObjectsGridLayout.cellSize = new Vector3(_settings.GridLayoutWidth, _settings.GridLayoutHeight);

            // Reset the UI. Cleaning up anything from before.
            if (_activeButtons.Count > 0)
            {
                // Walks from the end because each Despawn removes the button from _activeButtons,
                // and removing from the back keeps the remaining indices valid.
                for (int i = _activeButtons.Count - 1; i >= 0; i--)
                {
                    Despawn(_activeButtons[i]);
                }

                _activeButtons.Clear();
            }
        }
        #endregion
    }
}
