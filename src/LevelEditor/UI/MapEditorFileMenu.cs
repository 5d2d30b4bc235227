/*
 * Builds the level editor's menu bar once, when Zenject injects this component's dependencies.
 * Initialize calls one builder per header in a fixed order, so that sequence is the order in which
 * CreateEntry is called. Each builder creates an entry with a localized title and adds buttons
 * through CreateButton or CreateToggle. It then removes the entry if it ended up with no entries.
 * Whether some buttons appear depends on the InternalTesting content profile or on game config
 * flags, and these are read only at build time. Button actions hand off to the window manager, the
 * editor facade and the injected tools.
 */
using SongsOfConquest.Client.InputManagement;
using SongsOfConquest.Client.Menu;
using SongsOfConquest.Client.Menu.Loading;
using Fennelia.GameConfig;
using Fennelia.UI.Menu;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Common.Localization;
using Fennelia.Utilities;
using SongsOfConquest.LevelEditor;
using SongsOfConquest.LevelEditor.LanguageBrowser;
using SongsOfConquest.LevelEditor.MiniMap;
using UnityEngine;
using Zenject;

namespace LevelEditor.UI
{
    /// <summary>
    /// Hosts the menu-building logic; it keeps no state of its own beyond the injected services and
    /// the menu bar it fills.
    /// </summary>
    public class MapEditorFileMenu : MonoBehaviour
    {
        /// <summary>
        /// Assigned in the Unity inspector; it must be set before Zenject calls Initialize, because
        /// every builder calls CreateEntry on it.
        /// </summary>
        [SerializeField] private MenuBar _menuBar;

        [Inject] private ILocalizationHandler _localization;
        [Inject] private IMenuSystem _menuSystem;

        [Inject] private IWindowManger _windowManager;

        [Inject] private ILevelEditorFacade _editorFacade;
        [Inject] private IBandaidTool _bandaidTool;
        [Inject] private BaryaTypeFixer _baryaTypeFixer;
        [Inject] private IGameConfig _gameConfig;
        [Inject] private CopyPasteMapTiles _copyPasteMapTiles;
        [Inject] private IClientSettings _clientSettings;
        [Inject] private IPlayTool _playTool;
        [Inject] private IInputManager _inputManager;
        [Inject] private IMapEditorImageExporter _mapEditorImageExporter;
        [Inject] private IAsyncTaskProcessor _asyncTaskProcessor;

        /// <summary>
        /// Zenject runs this method after filling the [Inject] fields, so every service used by the
        /// builders is available here.
        /// </summary>
        [Inject]
        private void Initialize()
        {
            CreateFileMenu();
            CreateEditMenu();
            CreateViewMenu();

            CreateExportMenu();
            CreateToolsMenu();
            CreateWindowMenu();
            CreateModdingMenu();

            CreatePlayMenu();

            CreateHelpMenu();
        }

        private void CreateFileMenu()
        {
            // Every builder follows the same pattern: create the header, add buttons with keys
            // resolved by CreateButton, then drop the header if EntryCount is still zero.
            var fileMenu = _menuBar.CreateEntry(_localization.GetText("LevelEditor/File"));

            // The hotkey label is the button currently mapped to the action, read once here, so a
            // later remap is not reflected in the label.
            CreateButton(fileMenu, "LevelEditor/File/New",
                _inputManager.GetMappedButtonName(InputActions.MapEditor.New), ()
                    => _windowManager.Open<NewWindow>());

            fileMenu.AddDivider();

            // Load and SaveAs share one window type and differ only in the mode that LoadOrSaveAs
            // sets after opening it.
            CreateButton(fileMenu, "LevelEditor/File/Load",
                _inputManager.GetMappedButtonName(InputActions.MapEditor.Load),
                () => LoadOrSaveAs(SaveLoadWindow.Mode.Load));

            // Uses Get instead of Open, so QuickSave is called on the window instance without the
            // Open call that Load and SaveAs make.
            CreateButton(fileMenu, "LevelEditor/File/Save",
                _inputManager.GetMappedButtonName(InputActions.MapEditor.Save),
                () => _windowManager.Get<SaveLoadWindow>().QuickSave());

            CreateButton(fileMenu, "LevelEditor/File/SaveAs",
                _inputManager.GetMappedButtonName(InputActions.MapEditor.SaveAs),
                () => LoadOrSaveAs(SaveLoadWindow.Mode.SaveAs));

            fileMenu.AddDivider();
            // An empty hotkey string is passed for actions that have no mapped shortcut.
            CreateButton(fileMenu, "LevelEditor/File/ModIO", string.Empty, () => _windowManager.Open<UploadToModIOWindow>());

            fileMenu.AddDivider();
            // Returns to the start screen with the NoLoadingScreen option.
            CreateButton(fileMenu, "LevelEditor/File/QuitToMenu", string.Empty,
                () => _menuSystem.SceneLoader.Load(MainMenuSceneType.StartScreen, SceneLoaderOptions.NoLoadingScreen));
            CreateButton(fileMenu, "LevelEditor/File/QuitToDesktop", string.Empty, _menuSystem.QuitApplication);

            // A header that received no entries is destroyed so that an empty menu never shows on
            // the bar.
            if (fileMenu.EntryCount == 0)
                _menuBar.DestroyEntry(fileMenu);
        }

        private void CreateEditMenu()
        {
            var editMenu = _menuBar.CreateEntry(_localization.GetText("LevelEditor/Edit"));

            CreateButton(editMenu, "LevelEditor/Edit/Undo",
                _inputManager.GetMappedButtonName(InputActions.MapEditor.Undo),
                () => _editorFacade.Commands.Undo());
            CreateButton(editMenu, "LevelEditor/Edit/Redo",
                _inputManager.GetMappedButtonName(InputActions.MapEditor.Redo),
                () => _editorFacade.Commands.Redo());

            editMenu.AddDivider();

            CreateButton(editMenu, "LevelEditor/Edit/Refresh",
                _inputManager.GetMappedButtonName(InputActions.MapEditor.Refresh),
                () => _editorFacade.Render.Refresh());

            editMenu.AddDivider();
            CreateButton(editMenu, "LevelEditor/Edit/Pad", string.Empty,
                () => _windowManager.Open<PadCropWindow>().Pad());

            CreateButton(editMenu, "LevelEditor/Edit/Crop", string.Empty,
                () => _windowManager.Open<PadCropWindow>().Crop());

            // Map settings in Edit menu
            editMenu.AddDivider();
            // Opens the same MapSettingsToolUI window as Window/Settings does.
            CreateButton(editMenu, "LevelEditor/Tool/MapSettings/Header", string.Empty,
                () => _windowManager.Open<MapSettingsToolUI>());

            // Copy and Paste of map tiles exist only when the debug content profile includes
            // InternalTesting.
            if (_clientSettings.Debug.ContentProfile.IsIncludedInProfile(ContentProfileType.InternalTesting))
            {
                editMenu.AddDivider();
                CreateButton(editMenu, "LevelEditor/Edit/Copy", string.Empty,
                    () => _copyPasteMapTiles.Copy());
                CreateButton(editMenu, "LevelEditor/Edit/Paste", string.Empty,
                    () => _copyPasteMapTiles.Paste());
            }

            if (editMenu.EntryCount == 0)
                _menuBar.DestroyEntry(editMenu);
        }

        private void CreateExportMenu()
        {
            var menu = _menuBar.CreateEntry(_localization.GetText("LevelEditor/Export"));

            // Export has no other items, so when this flag is false the header stays empty and is
            // removed below.
            if (_gameConfig.GetValue<bool>("mapEditor.allowMinimapExport"))
            {
                // The output name comes from the current map's metadata PathName. For example, a
                // PathName of "Valley" gives "Valley" at scale 1 here and "Valley5x" at scale 5 in
                // the next button.
                CreateButton(menu, "LevelEditor/Export/Minimap1x", string.Empty, ()
                    => _mapEditorImageExporter.ExportMinimap(_editorFacade.Serialization.GetMap().Metadata.PathName));

                CreateButton(menu, "LevelEditor/Export/Minimap5x", string.Empty, ()
                    => _mapEditorImageExporter.ExportMinimap
                    (_editorFacade.Serialization.GetMap().Metadata.PathName + "5x", 5));
                CreateButton(menu, "LevelEditor/Export/Minimap1xWithIcons", string.Empty, ()
                    =>
                {
                    // The icon variants open the minimap window first if it is not already open,
                    // and then export with the third argument set to true.
                    if (!_windowManager.IsOpen<MapEditorMiniMapWindow>())
                    {
                        _windowManager.Open<MapEditorMiniMapWindow>();
                    }

                    _mapEditorImageExporter.ExportMinimap
                        (_editorFacade.Serialization.GetMap().Metadata.PathName + "WithIcons", 1, true);
                });


                CreateButton(menu, "LevelEditor/Export/Minimap5xWithIcons", string.Empty, ()
                    =>
                {
                    if (!_windowManager.IsOpen<MapEditorMiniMapWindow>())
                    {
                        _windowManager.Open<MapEditorMiniMapWindow>();
                    }

                    _mapEditorImageExporter.ExportMinimap
                        (_editorFacade.Serialization.GetMap().Metadata.PathName + "5xWithIcons", 5, true);
                });
            }

            if (menu.EntryCount == 0)
                _menuBar.DestroyEntry(menu);
        }

        private void CreateViewMenu()
        {
            var viewMenu = _menuBar.CreateEntry(_localization.GetText("LevelEditor/View"));

            // The second lambda is the toggle-state callback, so this entry shows as checked while
            // the window manager is focused.
            CreateButton(viewMenu, "LevelEditor/View/Focus", string.Empty, () =>
            {
                if (_windowManager.IsFocused) _windowManager.UnFocus();
                else _windowManager.Focus();
            }, () => _windowManager.IsFocused);

            viewMenu.AddDivider();

            // Each toggle opens or closes its panel through the window manager and shows as
            // checked while that panel is open.
            CreateToggle<MapEditorToolHeaderPanel>(viewMenu, "LevelEditor/View/ToolHeader");
            CreateToggle<MapEditorToolPanel>(viewMenu, "LevelEditor/View/Toolbox");
            CreateToggle<MapEditorPropertiesPanelController>(viewMenu, "LevelEditor/View/MapEntityProperties");
            CreateToggle<MapEditorHierarchyPanelController>(viewMenu, "LevelEditor/View/MapEntityHierarchy");
            CreateToggle<MapEditorMiniMapWindow>(viewMenu, "LevelEditor/View/Minimap");

            if (viewMenu.EntryCount == 0)
                _menuBar.DestroyEntry(viewMenu);
        }

        private void CreateToolsMenu()
        {
            // Returns before CreateEntry, so outside InternalTesting no Tools header is created at
            // all.
            if (!_clientSettings.Debug.ContentProfile.IsIncludedInProfile(ContentProfileType.InternalTesting))
                return;

            var toolsMenu = _menuBar.CreateEntry(_localization.GetText("LevelEditor/Tools"));

            // The default is true, so each tool is listed unless its config key is explicitly
            // false.
            if (_gameConfig.GetValue("mapEditor.showBandaid", true))
            {
                CreateButton(toolsMenu, "LevelEditor/Tools/Bandaid", string.Empty, () => { _bandaidTool.Run(); });
            }

            if (_gameConfig.GetValue("mapEditor.showBaryaTypeFixer", true))
            {
                CreateButton(toolsMenu, "LevelEditor/Tools/BaryaTypeFixer", string.Empty, () => { _baryaTypeFixer.Run(); });
            }

            if (toolsMenu.EntryCount == 0)
                _menuBar.DestroyEntry(toolsMenu);
        }

        private void CreateWindowMenu()
        {
            var windowMenu = _menuBar.CreateEntry(_localization.GetText("LevelEditor/Window"));

            CreateButton(windowMenu, "LevelEditor/Window/Settings", string.Empty,
                () => _windowManager.Open<MapSettingsToolUI>());

            CreateButton(windowMenu, "LevelEditor/Window/RandomEvents", string.Empty,
                () => _windowManager.Open<RandomEventsWindow>());

            // Statistics is shown if either condition holds: the InternalTesting profile, or the
            // config flag, which defaults to false.
            if (_clientSettings.Debug.ContentProfile.IsIncludedInProfile(ContentProfileType.InternalTesting)
                || _gameConfig.GetValue<bool>("mapEditor.allowStatisticsWindow", false))
            {
                CreateButton(windowMenu, "LevelEditor/Window/Statistics", string.Empty,
                    () => _windowManager.Open<MapEditorStatisticsWindow>());
            }

            if (windowMenu.EntryCount == 0)
                _menuBar.DestroyEntry(windowMenu);
        }

        private void CreatePlayMenu()
        {
            var playMenu = _menuBar.CreateEntry(_localization.GetText("LevelEditor/Play/Header"));

            CreateButton(playMenu, "LevelEditor/PlaySettings/Title", string.Empty, () => _windowManager.Open<PlayToolSettingsUI>());
            playMenu.AddDivider();

            // Play starts only if the quick save reports success in the Wait callback, so a failed
            // save never launches the map.
            CreateButton(playMenu, "LevelEditor/Play/SaveAndPlay", string.Empty,
                () => _windowManager.Get<SaveLoadWindow>().QuickSave().Wait(success =>
                {
                    if (success) _playTool.InstantPlay();
                }));

            if (playMenu.EntryCount == 0)
                _menuBar.DestroyEntry(playMenu);
        }

        private void CreateModdingMenu()
        {
            var menu = _menuBar.CreateEntry(_localization.GetText("LevelEditor/Modding/Header"));

            // The link is off by default, and the URL is read from config when clicked, with a
            // fallback value if the key is missing.
            if (_gameConfig.GetValue<bool>("mapEditor.modding.showModdingLinkInFileMenu", false))
                CreateButton(menu, "LevelEditor/Modding/Link", string.Empty, () => Application.OpenURL(
                    _gameConfig.GetValue<string>("modding.baseModdingURL", "https://www.mapgame.example")));

            // This divider is added whether or not either modding button is added.
            menu.AddDivider();

            if (_gameConfig.GetValue<bool>("mapEditor.languageBrowser.enabled", false))
            {
                CreateButton(menu, "LevelEditor/Modding/LanguageBrowser", string.Empty,
                    () => _windowManager.Open<LanguageBrowserWindow>());
            }

            if (menu.EntryCount == 0)
                _menuBar.DestroyEntry(menu);
        }

        private void CreateHelpMenu()
        {
            var helpMenu = _menuBar.CreateEntry(_localization.GetText("LevelEditor/Help/Header"));

            // Both help links are off by default, and each reads its URL from config at click
            // time.
            if (_gameConfig.GetValue<bool>("mapEditor.help.showHelpMenuInFileMenu", false))
                CreateButton(helpMenu, "LevelEditor/Help/Link", string.Empty, () => Application.OpenURL(
                    _gameConfig.GetValue<string>("mapEditor.help.tutorialURL",
                        "https://www.mapgame.example")));

            if (_gameConfig.GetValue<bool>("mapEditor.help.showDiscordLink", false))
                CreateButton(helpMenu, "Common/SocialPlatform/Discord", string.Empty, () => Application.OpenURL(
                    _gameConfig.GetValue<string>("mapEditor.help.discordURL", "https://www.mapgame.example")));

            if (helpMenu.EntryCount == 0)
                _menuBar.DestroyEntry(helpMenu);
        }

        /// <summary>
        /// Resolves the localization key to display text. toggleCallback stays null for plain
        /// buttons, and a non-null value turns the entry into a checkable item.
        /// </summary>
        private void CreateButton(MenuBarEntry menu, string languageKey, string hotkey, System.Action callback,
            System.Func<bool> toggleCallback = null)
        {
            menu.AddButton(_localization.GetText(languageKey), hotkey, callback, toggleCallback);
        }

        /// <summary>
        /// The checked state is the window's IsOpen. If Get returns null, ?. and ?? false make it
        /// read as unchecked instead of throwing.
        /// </summary>
        private void CreateToggle<T>(MenuBarEntry menu, string languageKey, string hotkey = "")
            where T : IWindow
        {
            menu.AddButton(_localization.GetText(languageKey), hotkey,
                () => _windowManager.Toggle<T>(), () => _windowManager.Get<T>()?.IsOpen ?? false);
        }


        /// <summary>
        /// Open comes before SetMode because SetMode needs the instance that Open returns.
        /// </summary>
        private void LoadOrSaveAs(SaveLoadWindow.Mode mode)
        {
            var saveLoadWindow = _windowManager.Open<SaveLoadWindow>();
            saveLoadWindow.SetMode(mode);
        }
    }
}
