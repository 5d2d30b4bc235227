/*
 * Builds the level editor's tool panel: a row of top-level tool buttons, plus, for the active
 * tool, either a strip of numbered value buttons or a category row with a list of map entities.
 * Control runs from the toolbox: a tool button sets `_toolbox.Tool`, the toolbox raises
 * `OnToolStarted`, and `Refresh` clears the pooled buttons and rebuilds them through
 * `SetupDrawTool` or `SetupEntityTool`. Each spawned button carries a closure that writes the
 * chosen value into the tool and, where needed, switches the toolbox to it. The cycle input walks
 * the category buttons if any are shown, otherwise the value buttons, by simulating a left click
 * on the next one. `Initialize` must run first, because it creates the pools and subscriptions
 * that every later step uses.
 */
using System;
using System.Linq;
using Cinemachine;
using UnityEngine;
using Fennelia.GameConfig;
using Fennelia.UI.Menu;
using SongsOfConquest.Client;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Init;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using Zenject;
using EventSystem = UnityEngine.EventSystems.EventSystem;
using UnityEngine.UI;
using SongsOfConquest.Client.InputManagement;
using SongsOfConquest.Common.Details;
using Fennelia.Cartography.Visuals;
using QFSW.QC;
using PointerEventData = UnityEngine.EventSystems.PointerEventData;

namespace SongsOfConquest.LevelEditor
{
    /// <summary>
    /// Acts as a left-side window that is shown from the start; opening and closing only toggle
    /// `WindowContainer`.
    /// </summary>
    public class MapEditorToolPanel : MonoBehaviour, IWindow
    {
        /// <summary>
        /// Supplies the per-tool sprite lookups that give each spawned button its icon.
        /// </summary>
        [SerializeField] private MapEditorToolPanelCollection _collection = null;
        /// <summary>
        /// Applied to the toolbox 0.1 seconds after `Initialize`, and that change builds the first
        /// view.
        /// </summary>
        [SerializeField] private Tool StartingTool = Tool.DrawDecoration;
        [SerializeField] private UITransform WindowContainer = null;
        [SerializeField] private MapEditorSubToolButton SubToolButton = null;
        [SerializeField] private UITextMesh ToolBreadcrumbText = null;
        [SerializeField] private UITransform CategoriesContainer = null;
        [SerializeField] private UITransform ObjectsContainer = null;
        /// <summary>
        /// Width and height handed to `GeneratePreview` for entities that have a prefab but no
        /// editor sprite.
        /// </summary>
        [SerializeField] private Vector2Int PreviewTextureSize;

#pragma warning disable IDE0090
        [Header("ToolButtons")]
        [SerializeField] private UIButton CameraButton = null;
        [SerializeField] private UIButton DrawMapEntitiesButton = null;
        [SerializeField] private UIButton DrawEffectButton = null;
        [SerializeField] private UIButton DrawHeightButton = null;
        [SerializeField] private UIButton DrawThemeButton = null;
        [SerializeField] private UIButton DrawRoadButton = null;
        [SerializeField] private UIButton DrawBridgeButton = null;
        [SerializeField] private UIButton DrawStandaloneDecorationButton = null;
        [SerializeField] private UIButton DrawWaterButton = null;
        [SerializeField] private UIButton DrawTileButton = null;
        [SerializeField] private UIButton DrawCustomTypeButton = null;
        [SerializeField] private UIButton DrawDecorationButton = null;
#pragma warning restore IDE0090

        [Inject] private IToolbox _toolbox = null;
        [Inject] private ILocalizationHandler _localization = null;
        [Inject] private IMapEntityManifest _manifest = null;
        [Inject] private IClientSettings _clientSettings = null;
        [Inject] private ILevelEditorFacade _facade = null;
        [Inject] private LevelEditorTooltipUtility _tooltipUtility = null;
        [Inject] private IPrefabPreviewer _prefabPreviewer = null;
        [Inject] private IGameConfig _gameConfig = null;
        [Inject] protected readonly IInputManager _inputManager = null;

        private Fennelia.Cartography.ICartographyVisualManifest _cartographyVisualManifest;
        /// <summary>
        /// Cached from `AllThemes`; the theme tool offers indices 0 to `Length - 1` of this array.
        /// </summary>
        private Fennelia.Cartography.IThemeVisualManifest[] _themes;

        /// <summary>
        /// Both pools spawn the same `SubToolButton` prefab under different parents; each despawned
        /// button is reset by `Despawn`.
        /// </summary>
        private SimpleGameObjectPool<MapEditorSubToolButton> _categoryButtonPool = null;
        private SimpleGameObjectPool<MapEditorSubToolButton> _subToolButtonPool = null;
        /// <summary>
        /// Kept across visits to the entity tool, so returning to it reopens the last category if
        /// that category is still available.
        /// </summary>
        private MapEntityEditorCategory _currentMapEntityCategory = MapEntityEditorCategory.Camps;
        /// <summary>
        /// Overwritten by `SetupEntityTool` when it finds the current category;
        /// `SelectCategoryEntry` advances it to cycle through categories.
        /// </summary>
        private int _currentCategoryIndex = 9;

        /// <summary>
        /// The tool the panel last built a view for; `Refresh` compares against it to skip
        /// rebuilding.
        /// </summary>
        private Tool _currentTool;
        /// <summary>
        /// The value tool whose `OnToolChanged` is subscribed; it must be unsubscribed before
        /// another tool is subscribed.
        /// </summary>
        private IDrawValueTool _currentValueTool = null;
        /// <summary>
        /// Position among the active sub-tool buttons, reset to 0 on every rebuild and advanced by
        /// the cycle input.
        /// </summary>
        private int _currentSubToolIndex = 0;

        /// <summary>
        /// Zenject calls this injected method after field injection, so `_toolbox`, `_inputManager`
        /// and the other fields can already be used here. The container is passed on to both pools.
        /// </summary>
        [Inject]
        public void Initialize(DiContainer container, Fennelia.Cartography.ICartographyVisualManifest cartographyVisualManifest)
        {
            _categoryButtonPool = new SimpleGameObjectPool<MapEditorSubToolButton>(SubToolButton, CategoriesContainer.transform, container);
            _categoryButtonPool.OnDespawned += Despawn;

            _subToolButtonPool = new SimpleGameObjectPool<MapEditorSubToolButton>(SubToolButton, ObjectsContainer.transform, container);
            _subToolButtonPool.OnDespawned += Despawn;

            _cartographyVisualManifest = cartographyVisualManifest;
            _themes = cartographyVisualManifest.AllThemes;

            // `HandleToolStarted` drives every view rebuild; the button handlers below only set
            // the toolbox's tool.
            _toolbox.OnToolStarted += HandleToolStarted;
            DrawEffectButton.OnClicked += HandleDrawEffectButtonClicked;
            DrawHeightButton.OnClicked += HandleDrawHeightButtonClicked;
            DrawThemeButton.OnClicked += HandleDrawThemeButtonClicked;
            DrawRoadButton.OnClicked += HandleDrawRoadButtonClicked;
            DrawBridgeButton.OnClicked += HandleDrawBridgeButtonClicked;
            DrawStandaloneDecorationButton.OnClicked += HandleDrawStandaloneDecorationButtonClicked;
            DrawWaterButton.OnClicked += HandleDrawWaterButtonClicked;
            DrawTileButton.OnClicked += HandleDrawTileButtonClicked;
            DrawCustomTypeButton.OnClicked += HandleDrawCustomTypeClicked;
            DrawDecorationButton.OnClicked += HandleDrawDecorationButtonClicked;
            DrawMapEntitiesButton.OnClicked += HandleDrawMapEntitiesButtonClicked;
            CameraButton.OnClicked += HandleCameraButtonClicked;

            // Unregistered in `OnDestroy` through `_inputManager.Unregister(this)`.
            _inputManager.AddInputCallback(InputActions.MapEditor.CycleToolContext, HandleCycleToolContextPressed);

            // Each tooltip pairs the tool's localized name with the name of the key currently
            // mapped to that tool's input action.
            SetButtonTooltip(CameraButton, _inputManager.GetMappedButtonName(InputActions.MapEditor.CameraTool, true), Tool.Camera);
            SetButtonTooltip(DrawEffectButton, _inputManager.GetMappedButtonName(InputActions.MapEditor.DrawEffectTool, true), Tool.DrawEffect);
            SetButtonTooltip(DrawHeightButton, _inputManager.GetMappedButtonName(InputActions.MapEditor.DrawHeightTool, true), Tool.DrawHeight);
            SetButtonTooltip(DrawThemeButton, _inputManager.GetMappedButtonName(InputActions.MapEditor.DrawThemeTool, true), Tool.DrawTheme);
            SetButtonTooltip(DrawRoadButton, _inputManager.GetMappedButtonName(InputActions.MapEditor.DrawRoadTool, true), Tool.DrawRoad);
            SetButtonTooltip(DrawBridgeButton, _inputManager.GetMappedButtonName(InputActions.MapEditor.DrawBridgeTool, true), Tool.DrawBridge);
            SetButtonTooltip(DrawStandaloneDecorationButton, _inputManager.GetMappedButtonName(InputActions.MapEditor.DrawStandaloneDecorationTool, true), Tool.DrawStandaloneDecoration);
            SetButtonTooltip(DrawWaterButton, _inputManager.GetMappedButtonName(InputActions.MapEditor.DrawWaterTool, true), Tool.DrawWater);
            SetButtonTooltip(DrawTileButton, _inputManager.GetMappedButtonName(InputActions.MapEditor.DrawTileTool, true), Tool.DrawTile);
            SetButtonTooltip(DrawCustomTypeButton, _inputManager.GetMappedButtonName(InputActions.MapEditor.DrawCustomTypeTool, true), Tool.DrawCustomType);
            SetButtonTooltip(DrawDecorationButton, _inputManager.GetMappedButtonName(InputActions.MapEditor.DrawDecorationTool, true), Tool.DrawDecoration);
            SetButtonTooltip(DrawMapEntitiesButton, _inputManager.GetMappedButtonName(InputActions.MapEditor.DrawMapEntityTool, true), Tool.DrawMapEntity);

            // Unity's `Invoke` runs `SetStartingTool` after a 0.1 second delay instead of inline;
            // `nameof` keeps the method name string correct if the method is renamed.
            Invoke(nameof(SetStartingTool), 0.1f);
        }

        /// <summary>
        /// Builds the text key from the enum name, so `Tool.DrawRoad` gives
        /// "LevelEditor/Tool/DrawRoad". A mapped hotkey such as "R" is stored as " R", and an empty
        /// or null hotkey leaves an empty string.
        /// </summary>
        private void SetButtonTooltip(IUITransform button, string hotkey, Tool tool)
        {
            var prefix = "";
            if (!string.IsNullOrEmpty(hotkey))
            {
                prefix = " " + hotkey;
            }

            button.SetDetails(new PlayTextWithHotkeyDetails
            {
                TextKey = $"LevelEditor/Tool/{tool}",
                Hotkey = prefix,
            });
        }

        /// <summary>
        /// Setting the toolbox's tool raises `OnToolStarted`, which reaches `Refresh` and spawns
        /// the first set of buttons.
        /// </summary>
        private void SetStartingTool()
        {
            _toolbox.Tool = StartingTool;
        }

        /// <summary>
        /// Undoes the subscriptions made in `Initialize` and `Refresh`, so no toolbox, button or
        /// input event calls into a destroyed panel. It then clears the previewer's cache.
        /// </summary>
        private void OnDestroy()
        {
            _inputManager.Unregister(this);

            _toolbox.OnToolStarted -= HandleToolStarted;
            DrawEffectButton.OnClicked -= HandleDrawEffectButtonClicked;
            DrawHeightButton.OnClicked -= HandleDrawHeightButtonClicked;
            DrawThemeButton.OnClicked -= HandleDrawThemeButtonClicked;
            DrawRoadButton.OnClicked -= HandleDrawRoadButtonClicked;
            DrawBridgeButton.OnClicked -= HandleDrawBridgeButtonClicked;
            DrawStandaloneDecorationButton.OnClicked -= HandleDrawStandaloneDecorationButtonClicked;
            DrawWaterButton.OnClicked -= HandleDrawWaterButtonClicked;
            DrawTileButton.OnClicked -= HandleDrawTileButtonClicked;
            DrawCustomTypeButton.OnClicked -= HandleDrawCustomTypeClicked;
            DrawDecorationButton.OnClicked -= HandleDrawDecorationButtonClicked;
            DrawMapEntitiesButton.OnClicked -= HandleDrawMapEntitiesButtonClicked;
            CameraButton.OnClicked -= HandleCameraButtonClicked;

            // Null when no value tool has been subscribed yet, for example when only the camera
            // tool was ever shown.
            if (_currentValueTool != null)
            {
                _currentValueTool.OnToolChanged -= HandleCurrentValueToolChanged;
            }

            _prefabPreviewer.ClearCache();
        }

        /// <summary>
        /// Rebuilds the sub-tool view for `tool`. The top-level button states are updated on every
        /// call, but the rebuild is skipped when `tool` equals `_currentTool` and `forced` is
        /// false. Because of that early return, value changes that re-enter here through
        /// `HandleCurrentValueToolChanged` do not respawn the buttons.
        /// </summary>
        private void Refresh(Tool tool, bool forced = false)
        {
            // Disables the button of the active tool, so it cannot be picked again while it is
            // active.
            CameraButton.Interactable = tool != Tool.Camera;
            DrawEffectButton.Interactable = tool != Tool.DrawEffect;
            DrawHeightButton.Interactable = tool != Tool.DrawHeight;
            DrawThemeButton.Interactable = tool != Tool.DrawTheme;
            DrawRoadButton.Interactable = tool != Tool.DrawRoad;
            DrawBridgeButton.Interactable = tool != Tool.DrawBridge;
            DrawStandaloneDecorationButton.Interactable = tool != Tool.DrawStandaloneDecoration;
            DrawWaterButton.Interactable = tool != Tool.DrawWater;
            DrawTileButton.Interactable = tool != Tool.DrawTile;
            DrawCustomTypeButton.Interactable = tool != Tool.DrawCustomType;
            DrawDecorationButton.Interactable = tool != Tool.DrawDecoration;
            DrawMapEntitiesButton.Interactable = tool != Tool.DrawMapEntity;
            // Bridge button visibility comes from the game config key and defaults to shown when
            // the key is absent.
            DrawBridgeButton.Active = _gameConfig.GetValue("mapEditor.bridges.enabled", true);

            if (_currentTool == tool && !forced)
            {
                return;
            }

            // Drops the old subscription before switching, so changes to the previous tool's value
            // no longer trigger a refresh.
            if (_currentValueTool != null)
            {
                _currentValueTool.OnToolChanged -= HandleCurrentValueToolChanged;
            }

            _currentSubToolIndex = 0;

            var isDevelopmentMode = _clientSettings.Debug.ContentProfile.IsIncludedInProfile(ContentProfileType.Development);
            switch (tool)
            {
                // Tiles run from index 1 to 4 in the campaign context and from 1 to 5 otherwise.
                case Tool.DrawTile:
                    var isAdventure = _facade.CurrentContext == ContextIdentifier.Campaign;
                    SetupDrawTool(tool, "LevelEditor/Tiles", 1, isAdventure ? 4 : 5, _collection.types.GetSprite);
                    break;
                case Tool.DrawCustomType:
                    // The range starts at 1, so index n maps to `CustomTypes[n - 1]` inside
                    // `CheckCustomTypes`.
                    SetupDrawTool(tool, "LevelEditor/CustomTypes", 1, _cartographyVisualManifest.CustomTypes.Length, _collection.customTypes.GetSprite, indexCheck: CheckCustomTypes);
                    break;
                case Tool.DrawHeight:
                    // Height gets a breadcrumb but no buttons; with `spawnButtons` false,
                    // `SetupDrawTool` returns before clamping the value.
                    SetupDrawTool(tool, "LevelEditor/TerrainHeight", 0, 8, null, false);
                    break;
                case Tool.DrawDecoration:
                    // The decoration breadcrumb folder follows the context: "Adventure" for
                    // campaign, "Battle" for anything else. The brush count is used as an
                    // inclusive upper index.
                    var folder = (_facade.CurrentContext == ContextIdentifier.Campaign) ? "Adventure" : "Battle";
                    SetupDrawTool(tool, $"LevelEditor/Decorations/{folder}", 0, _facade.Render.manifest.decorationBrushesCount, _collection.decorations.GetSprite, indexCheck: index => _facade.Render.CanUseDecorationBrush(index));
                    break;
                case Tool.DrawEffect:
                    SetupDrawTool(tool, "LevelEditor/Effects", 1, _facade.Render.manifest.effectBrushCount, _collection.effects.GetSprite, indexCheck: index => _facade.Render.CanUseEffectBrush(index));
                    break;

                // Set here because `SetupEntityTool`, unlike `SetupDrawTool`, does not set
                // `_currentTool` itself.
                case Tool.DrawMapEntity:
                    _currentTool = tool;
                    SetupEntityTool(_toolbox.GetTool(Tool.DrawMapEntity) as IDrawMapEntityTool);
                    break;
                case Tool.DrawTheme:
                    // Themes run from 0 to the last array index, and only themes in the client's
                    // content profile get a button.
                    SetupDrawTool(tool, "LevelEditor/Themes", 0, _themes.Length - 1, _collection.themes.GetSprite, indexCheck: (i => _clientSettings.Debug.ContentProfile.IsIncludedInProfile(_cartographyVisualManifest.GetTheme(i).ContentProfile)));
                    break;
                case Tool.DrawRoad:
                    SetupDrawTool(tool, "LevelEditor/Roads", 1, 2, _collection.roads.GetSprite);
                    break;
                case Tool.DrawBridge:
                    SetupDrawTool(tool, "LevelEditor/Bridges", 1, 2, _collection.bridges.GetSprite, indexCheck: index => _facade.Render.CanUseBridge(index));
                    break;
                case Tool.DrawWater:
                    SetupDrawTool(tool, "LevelEditor/Water", 1, 3, _collection.water.GetSprite);
                    break;
                case Tool.DrawStandaloneDecoration:
                    SetupDrawTool(tool, "LevelEditor/StandaloneDecorations", 1, _facade.Render.manifest.standaloneDecorationBrushesCount, _collection.standaloneDecorations.GetSprite, indexCheck: index => _facade.Render.CanUseStandaloneDecorationBrush(index));
                    break;

                // The camera has no value strip, so it only clears the view and sets the
                // breadcrumb.
                case Tool.Camera:
                    DespawnCurrentView();
                    ToolBreadcrumbText.Text = _localization.GetText("LevelEditor/Tool/Camera");
                    _currentTool = tool;
                    break;
            }

            // Uses `_currentTool`, not `tool`, to look up the tool; a tool that is not an
            // `IDrawValueTool` (null after `as`) leaves the subscription unchanged.
            var newValueTool = _toolbox.GetTool(_currentTool) as IDrawValueTool;
            if (newValueTool != null)
            {
                _currentValueTool = newValueTool;
                _currentValueTool.OnToolChanged += HandleCurrentValueToolChanged;
            }
        }

        /// <summary>
        /// Index is 1-based (index 1 reads `CustomTypes[0]`). A type whose `SpecialEffectKey`
        /// contains "tmp" in any letter case is offered only when the Development content profile
        /// is active; every other type is always offered.
        /// </summary>
        private bool CheckCustomTypes(int index)
        {
            if (!_cartographyVisualManifest.CustomTypes[index - 1].SpecialEffectKey.ToLower().Contains("tmp"))
            {
                return true;
            }

            return _clientSettings.Debug.ContentProfile.IsIncludedInProfile(ContentProfileType.Development);
        }

        /// <summary>
        /// Sets `_currentTool`, clears the previous view and shows the breadcrumb. It then clamps
        /// the tool's value into `minIndex`..`maxIndex` and spawns one button per allowed index in
        /// that inclusive range. Throws if the toolbox's tool for `tool` is not an
        /// `IDrawValueTool`. Example: a stored value of 7 with a range of 1..3 becomes 3, and
        /// buttons 1, 2 and 3 are spawned with button 3 disabled.
        /// </summary>
        private void SetupDrawTool(Tool tool, string localizationKey, int minIndex, int maxIndex, Func<int, Sprite> spriteFetcher, bool spawnButtons = true, Func<int, bool> indexCheck = null)
        {
            _currentTool = tool;

            ITool toolInstance = _toolbox.GetTool(tool);
            var toolBehavior = toolInstance as IDrawValueTool;
            if (toolBehavior == null)
            {
                throw new Exception($"Unable to cast {tool} as a IDrawValueTool");
            }

            DespawnCurrentView();
            ToolBreadcrumbText.Text = _localization.GetText(localizationKey);

            if (!spawnButtons)
            {
                return;
            }

            if (toolBehavior.Value < minIndex)
            {
                toolBehavior.Value = minIndex;
            }

            if (toolBehavior.Value > maxIndex)
            {
                toolBehavior.Value = maxIndex;
            }

            for (var i = minIndex; i <= maxIndex; i++)
            {
                // `indexCheck` filters individual indices out; a null check keeps every index.
                if (indexCheck != null && !indexCheck.Invoke(i))
                {
                    continue;
                }

                // Copies the loop variable, because a C# `for` variable is shared by all
                // iterations and each closure must capture its own index.
                var currentIndex = i;
                // Text key like "LevelEditor/Roads/2"; `SpawnSubToolButton` looks up its tooltip
                // at "LevelEditor/Roads/2/Tooltip".
                var button = SpawnSubToolButton($"{localizationKey}/{currentIndex}");
                // Tools with no sprite fetcher pass null, so the button gets a null sprite.
                button.SetSprite(spriteFetcher?.Invoke(i));
                button.Interactable = toolBehavior.Value != currentIndex;
                // Writes the index into the tool, switches the toolbox to this tool only if
                // another tool is active, and then leaves only the clicked button disabled.
                button.OnClicked += () =>
                {
                    toolBehavior.Value = currentIndex;
                    if (_toolbox.Tool != tool)
                    {
                        _toolbox.Tool = tool;
                    }

                    foreach (var b in _subToolButtonPool.ActiveEntries)
                    {
                        b.Interactable = true;
                    }

                    button.Interactable = false;
                };
            }
        }

        /// <summary>
        /// Shows the category row and fills it with the manifest's valid categories, minus
        /// `InternalProps`. It then fills the entity list for the remembered category, or for the
        /// first available category if the remembered one is missing.
        /// </summary>
        private void SetupEntityTool(IDrawMapEntityTool entityTool)
        {
            DespawnCurrentView();
            CategoriesContainer.Active = true;
            MapEntityEditorCategory[] presetOrder = new MapEntityEditorCategory[]
            {
                MapEntityEditorCategory.Camps,

                MapEntityEditorCategory.Players,
                MapEntityEditorCategory.Units,
                MapEntityEditorCategory.Heroes,
                MapEntityEditorCategory.Buildings,

                MapEntityEditorCategory.Resources,
                MapEntityEditorCategory.ExperienceDrops,
                MapEntityEditorCategory.PowerupDrops,

                MapEntityEditorCategory.QuestMarkers,

                MapEntityEditorCategory.Artifacts,

                MapEntityEditorCategory.Props,
                MapEntityEditorCategory.InteractableProps,
                MapEntityEditorCategory.InteractableAdventure,
                MapEntityEditorCategory.Dungeons,
                MapEntityEditorCategory.DungeonsAdventure,

                MapEntityEditorCategory.DevelopmentOnly,
                MapEntityEditorCategory.Connection,
            };

            // Orders categories by their position in `presetOrder`. A category not listed gets key
            // 17 (the array length), so it sorts after all listed ones; `OrderBy` is stable, so
            // unlisted categories keep the manifest's order among themselves.
            var categories = _manifest.GetAllValidEditorCategories(_gameConfig, _clientSettings.Debug.ContentProfile)
                .Where(x => x != MapEntityEditorCategory.InternalProps)
                .ToArray().OrderBy(e => Array.IndexOf(presetOrder, e) != -1 ? Array.IndexOf(presetOrder, e) : presetOrder.Length).ToArray();

            if (!categories.Contains(_currentMapEntityCategory))
            {
                _currentMapEntityCategory = categories.FirstOrDefault();
            }

            for (var i = 0; i < categories.Length; i++)
            {
                var category = categories[i];
                // Development-only entities appear only when running inside the Unity editor.
                // Skipped categories still advance `i`.
                if (category == MapEntityEditorCategory.DevelopmentOnly && !Application.isEditor)
                {
                    continue;
                }

                var button = SpawnCategoryButton($"LevelEditor/Category/{category}");
                button.SetSprite(_collection.mapEntityCategory.GetSprite(category));
                button.Interactable = _currentMapEntityCategory != category;

                if (_currentMapEntityCategory == category)
                {
                    _currentCategoryIndex = i;
                }

                var index = i;
                // Ignores a click on the category already shown; otherwise it moves the disabled
                // state to this button and rebuilds the entity list.
                button.OnClicked += () =>
                {
                    if (_currentMapEntityCategory == category)
                    {
                        return;
                    }

                    foreach (var b in _categoryButtonPool.ActiveEntries)
                    {
                        b.Interactable = true;
                    }

                    button.Interactable = false;
                    _currentMapEntityCategory = category;
                    _currentCategoryIndex = index;
                    SetMapEntityCategory(entityTool, category);
                };
            }

            // Builds the entity buttons for the current category right away, so the list is filled
            // before any category is clicked.
            SetMapEntityCategory(entityTool, _currentMapEntityCategory);
        }

        /// <summary>
        /// Categories take priority, so with the entity tool active the input cycles categories and
        /// never entities.
        /// </summary>
        private void HandleCycleToolContextPressed()
        {
            if (_categoryButtonPool.ActiveEntries.Count > 0)
            {
                SelectCategoryEntry();

                return;
            }

            if (_subToolButtonPool.ActiveEntries.Count > 0)
            {
                SelectSubToolEntry();
            }
        }

        /// <summary>
        /// Advances the index and wraps it at the number of active buttons; with 3 buttons, index 2
        /// becomes 3 and then wraps to 0. It then fires the button's pointer-click handler with a
        /// left-button event, so the same click code path runs as for a real click.
        /// </summary>
        private void SelectCategoryEntry()
        {
            if (_categoryButtonPool.ActiveEntries.Count <= 0)
            {
                return;
            }

            var buttons = _categoryButtonPool.ActiveEntries;

            _currentCategoryIndex++;

            if (_currentCategoryIndex >= buttons.Count)
            {
                _currentCategoryIndex = 0;
            }

            if (buttons[_currentCategoryIndex].TryGetComponent(out MapEditorSubToolButton button))
            {
                button.OnPointerClick(new PointerEventData(null) { button = PointerEventData.InputButton.Left });
            }
        }

        /// <summary>
        /// Same cycling as for categories, over the sub-tool buttons; `selectFirst` jumps straight
        /// to index 0.
        /// </summary>
        private void SelectSubToolEntry(bool selectFirst = false)
        {
            if (_subToolButtonPool.ActiveEntries.Count <= 0)
            {
                return;
            }

            var buttons = _subToolButtonPool.ActiveEntries;

            _currentSubToolIndex++;

            if (_currentSubToolIndex >= buttons.Count || selectFirst)
            {
                _currentSubToolIndex = 0;
            }

            if (buttons[_currentSubToolIndex].TryGetComponent(out MapEditorSubToolButton button))
            {
                button.OnPointerClick(new PointerEventData(null) { button = PointerEventData.InputButton.Left });
            }
        }

        /// <summary>
        /// Sets the breadcrumb to "Entities/Category" (localized), lists the category's blueprints
        /// sorted by localized name, and selects the first one. `First()` throws if the category
        /// has no blueprints. Only the entity pool is cleared, so the category row stays in place.
        /// </summary>
        private void SetMapEntityCategory(IDrawValueTool entityTool, MapEntityEditorCategory editorCategory)
        {
            var instanceCategory = _localization.GetText("LevelEditor/Entities");
            var subCategory = _localization.GetText($"LevelEditor/Category/{editorCategory}");
            this.ToolBreadcrumbText.Text = instanceCategory + "/" + subCategory;

            IMapEntityBlueprint[] entities = _manifest.GetAllBlueprints(editorCategory, _gameConfig, _clientSettings.Debug.ContentProfile).OrderBy(x => _localization.GetText(x.NameKey)).ToArray();

            var defaultEntity = entities.First();
            // Every category switch resets the tool to the alphabetically first entity, so that
            // entity's button starts disabled.
            entityTool.Value = defaultEntity.Id;

            _subToolButtonPool.DespawnAll();
            for (var i = 0; i < entities.Length; i++)
            {
                var entity = entities[i];
                var button = SpawnSubToolButton(entity.NameKey);

                // Tooltip
                var details = new LevelEditorMapEntityDetails
                {
                    Title = _localization.GetText(entity.NameKey)
                };

                // The tooltip is filled from a temporary entity with no children and a format at
                // 0,0 carrying the blueprint's id.
                _tooltipUtility.AddMapEntityInformation(details, new LevelEditorMapEntity
                {
                    Blueprint = entity,
                    ChildEntities = System.Array.Empty<ILevelEditorMapEntity>(),
                    Format = new MapEntityFormat(0, 0, entity.Id, null, "")
                });

                button.SetupDetails(details);

                // Icon priority: the editor sprite; otherwise a preview generated from the editor
                // prefab, falling back to the default prefab; if none exists, no image is set.
                if (entity.TryGetComponentBlueprint(out ViewComponent viewComponent))
                {
                    if (viewComponent._editorSprite != null)
                    {
                        button.SetSprite(viewComponent._editorSprite);
                    }
                    else if (viewComponent._editorPrefab != null || viewComponent._defaultPrefab != null)
                    {
                        var prefab = viewComponent._editorPrefab != null ? viewComponent._editorPrefab : viewComponent._defaultPrefab;
                        button.GeneratePreview(prefab, PreviewTextureSize.x, PreviewTextureSize.y);
                    }
                }

                button.Interactable = entityTool.Value != entity.Id;
                // Records where the selected entity sits, so cycling starts from it.
                if (entityTool.Value == entity.Id)
                {
                    _currentSubToolIndex = i;
                }

                var index = i;
                // A repeated click on the selected entity does nothing. Any other click selects
                // that entity, moves the disabled state to its button and makes the entity tool
                // the active toolbox tool.
                button.OnClicked += () =>
                {
                    if (entityTool.Value == entity.Id)
                    {
                        return;
                    }

                    foreach (var b in _subToolButtonPool.ActiveEntries)
                    {
                        b.Interactable = true;
                    }

                    button.Interactable = false;
                    entityTool.Value = entity.Id;

                    _currentSubToolIndex = index;
                    _toolbox.Tool = Tool.DrawMapEntity;
                };
            }

            // Update the layout manually so the buttons get their right size
            LayoutRebuilder.ForceRebuildLayoutImmediate(ObjectsContainer.transform.parent.GetComponent<RectTransform>());
        }

        /// <summary>
        /// Passes the unchanged current tool, so `Refresh` only updates the top-level buttons and
        /// returns before rebuilding.
        /// </summary>
        private void HandleCurrentValueToolChanged()
        {
            Refresh(_currentTool);
        }

        /// <summary>
        /// Invoked only by `Close`; `Open` raises nothing.
        /// </summary>
        public Action OnClosed { get; set; }

        public bool ShowFromStart => true;

        public WindowType Type => WindowType.Left;

        /// <summary>
        /// Reflects whether `WindowContainer` is active, which `Open` and `Close` set directly.
        /// </summary>
        public bool IsOpen => WindowContainer.Active;

        public void Open()
        {
            WindowContainer.Active = true;
        }

        public void Close()
        {
            WindowContainer.Active = false;
            OnClosed?.Invoke();
        }

        /// <summary>
        /// Category buttons use their text key as their tooltip key as well.
        /// </summary>
        private MapEditorSubToolButton SpawnCategoryButton(string textKey)
        {
            var button = _categoryButtonPool.Spawn();
            SetupButton(button, textKey, textKey);
            button.SetAsCategoryButton();

            return button;
        }

        /// <summary>
        /// Sub-tool buttons look up their tooltip under the text key plus "/Tooltip".
        /// </summary>
        private MapEditorSubToolButton SpawnSubToolButton(string textKey)
        {
            var button = _subToolButtonPool.Spawn();
            SetupButton(button, textKey, textKey + "/Tooltip");
            button.SetAsSubtoolButton();

            return button;
        }

        /// <summary>
        /// Resets a pooled button and labels it. A missing translation shows as the key followed by
        /// " (Unlocalized)", and a missing tooltip becomes an empty string.
        /// </summary>
        private void SetupButton(MapEditorSubToolButton button, string textKey, string tooltipKey)
        {
            button.Active = true;
            button.Interactable = true;

            var text = _localization.TryGetText(textKey, textKey + " (Unlocalized)");
            button.Text = text;

            var tooltip = _localization.TryGetText(tooltipKey, string.Empty);
            button.SetupTooltip(tooltip);

            button.Name = "Button: " + text;
            button.MakeLastSibling();
        }

        /// <summary>
        /// Called for every tool start reported by the toolbox; `Refresh` decides whether a rebuild
        /// is needed.
        /// </summary>
        private void HandleToolStarted(Tool tool)
        {
            Refresh(tool);
        }

        /// <summary>
        /// Empties the breadcrumb, hides the category row and despawns every button in both pools;
        /// `Despawn` runs for each one.
        /// </summary>
        private void DespawnCurrentView()
        {
            ToolBreadcrumbText.Text = string.Empty;
            CategoriesContainer.Active = false;
            _subToolButtonPool.DespawnAll();
            _categoryButtonPool.DespawnAll();
        }

        /// <summary>
        /// Clears the click delegate so closures from an earlier view cannot fire on reuse, and
        /// removes any generated preview.
        /// </summary>
        private static void Despawn(MapEditorSubToolButton button)
        {
            button.Active = false;
            button.Interactable = true;
            button.OnClicked = null;
            button.ClearPreview();
            button.Name = "Pooled inactive button";
        }

        /// <summary>
        /// Unlike the other tool buttons, this one also clears the toolbox's previous tool.
        /// </summary>
        private void HandleCameraButtonClicked()
        {
            _toolbox.Tool = Tool.Camera;
            _toolbox.ClearPreviousTool();
        }

        /// <summary>
        /// This and the following handlers only set the toolbox's tool; the panel view is rebuilt
        /// through `OnToolStarted`.
        /// </summary>
        private void HandleDrawMapEntitiesButtonClicked()
        {
            _toolbox.Tool = Tool.DrawMapEntity;
        }

        private void HandleDrawDecorationButtonClicked()
        {
            _toolbox.Tool = Tool.DrawDecoration;
        }

        private void HandleDrawTileButtonClicked()
        {
            _toolbox.Tool = Tool.DrawTile;
        }

        private void HandleDrawCustomTypeClicked()
        {
            _toolbox.Tool = Tool.DrawCustomType;
        }

        private void HandleDrawWaterButtonClicked()
        {
            _toolbox.Tool = Tool.DrawWater;
        }

        private void HandleDrawStandaloneDecorationButtonClicked()
        {
            _toolbox.Tool = Tool.DrawStandaloneDecoration;
        }

        private void HandleDrawRoadButtonClicked()
        {
            _toolbox.Tool = Tool.DrawRoad;
        }

        private void HandleDrawBridgeButtonClicked()
        {
            _toolbox.Tool = Tool.DrawBridge;
        }

        private void HandleDrawThemeButtonClicked()
        {
            _toolbox.Tool = Tool.DrawTheme;
        }

        private void HandleDrawHeightButtonClicked()
        {
            _toolbox.Tool = Tool.DrawHeight;
        }

        private void HandleDrawEffectButtonClicked()
        {
            _toolbox.Tool = Tool.DrawEffect;
        }
    }
}
