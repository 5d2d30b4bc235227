// The start: plays the engine's part for the level editor. It sets the data folder, fills the project
// context through the game's installer, builds the scenes in code the way their scene files would
// (root objects, installers, windows, prefabs), and runs frames.
using System;
using System.Linq;
using System.Reflection;
using LevelEditor;
using LevelEditor.UI;
using LevelEditor.UI.StatusBar;
using SongsOfConquest.Client;
using SongsOfConquest.Client.Adventure.UI;
using SongsOfConquest.Client.Debugging;
using SongsOfConquest.Client.Menu.Loading;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.LevelEditor;
using SongsOfConquest.LevelEditor.LanguageBrowser;
using SongsOfConquest.LevelEditor.MiniMap;
using SongsOfConquest.LevelEditor.MiniTutorial;
using SongsOfConquest.LevelEditor.Overlays;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Zenject;

namespace LevelEditorStart
{
    public static class LevelEditorHost
    {
        public const float FrameTime = 1f / 60f;

        /// <summary>
        /// Starts the program as the game does when the user enters the level editor: the project
        /// context is installed and the level editor's start menu scene is loaded.
        /// </summary>
        public static void Boot(string dataFolder)
        {
            EngineHost.Initialize(dataFolder);
            SceneManager.RegisterScene(nameof(SceneType.LevelEditorContextScene), BuildStartMenuScene);
            SceneManager.RegisterScene(nameof(SceneType.MapEditor), BuildMapEditorScene);
            SceneManager.RegisterScene(nameof(SceneType.MainMenu), () => { });

            ProjectContext project = ProjectContext.Instance;
            ProjectInstaller.Install(project.Container);
            project.EnsureIsInitialized();

            SceneManager.LoadScene(nameof(SceneType.LevelEditorContextScene));
        }

        /// <summary>One frame: the input devices take the state set since the last frame, then the engine runs.</summary>
        public static void RunFrame()
        {
            InputSystem.Update();
            EngineHost.RunFrame(FrameTime);
        }

        private static void BuildStartMenuScene()
        {
            GameObject root = new GameObject("LevelEditorStartMenu");
            SceneContext context = root.AddComponent<SceneContext>();
            context.Installers.Add(root.AddComponent<LevelEditorStartMenuInstaller>());
        }

        private static void BuildMapEditorScene()
        {
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<Cinemachine.CinemachineBrain>();

            GameObject root = new GameObject("MapEditor");
            root.AddComponent<Canvas>();
            SceneContext context = root.AddComponent<SceneContext>();

            LevelEditorInstaller editorInstaller = root.AddComponent<LevelEditorInstaller>();
            MapEntityManifest adventureManifest = MapEntityManifest.Create(MapEntityManifest.AdventureDataFile);
            SetField(editorInstaller, "_adventureMapEntityManifest", adventureManifest);
            SetField(editorInstaller, "_battleMapEntityManifest", MapEntityManifest.Create(MapEntityManifest.BattleDataFile));
            editorInstaller.LevelEditorConsoleCommandsPrefab = EngineHost.CreatePrefab("LevelEditorConsoleCommands", typeof(LevelEditorDebugConsoleCommands));
            // The selection marker is saved hidden: it shows once an entity is marked.
            GameObject selectionMarker = EngineHost.CreatePrefab("MapEntitySelectionMarker", typeof(MapEntitySelectionMarker));
            selectionMarker.SetActive(false);
            SetField(editorInstaller, "_highlightUtilitySettings", new LevelEditorMapEntityHighlightUtility.Settings
            {
                MapEntitySelectionMarker = selectionMarker.GetComponent<MapEntitySelectionMarker>(),
            });
            SetField(editorInstaller, "_highlightManagerSettings", new LevelEditorHighlightManager.Settings
            {
                TileSelectionMarker = EngineHost.CreatePrefab("LevelEditorTileMarker", typeof(LevelEditorTileMarker)).GetComponent<LevelEditorTileMarker>(),
            });
            context.Installers.Add(editorInstaller);
            context.Installers.Add(root.AddComponent<MapEditorWindowInstaller>());
            context.Installers.Add(root.AddComponent<LevelEditorContextSwitcherInstaller>());
            LevelEditorNameViewerInstaller nameViewerInstaller = root.AddComponent<LevelEditorNameViewerInstaller>();
            SetField(nameViewerInstaller, "_entryPrefab", EngineHost.CreatePrefab("NameView", typeof(NameView)));
            context.Installers.Add(nameViewerInstaller);

            MapEntityGizmoInstaller gizmoInstaller = ScriptableObject.CreateInstance<MapEntityGizmoInstaller>();
            foreach (Type gizmoType in typeof(AbtractMapEntityGizmo).Assembly.GetTypes()
                         .Where(x => typeof(AbtractMapEntityGizmo).IsAssignableFrom(x) && !x.IsAbstract))
            {
                gizmoInstaller.Settings.GizmoPrefabs.Add((AbtractMapEntityGizmo)EngineHost.CreatePrefab(gizmoType.Name, gizmoType).GetComponent(gizmoType));
            }
            context.ScriptableObjectInstallers.Add(gizmoInstaller);

            // Windows and panels that the scene holds; those with their own installer sit in a
            // GameObjectContext of their own.
            foreach (Type window in new[]
                     {
                         typeof(NewWindow), typeof(SaveLoadWindow), typeof(MapEditorToolPanel), typeof(MapEditorToolHeaderPanel),
                         typeof(MapEditorToolHeaderController), typeof(MapEditorMiniMapWindow), typeof(MiniTutorialWindow),
                         typeof(MapEditorProgressOverlay), typeof(LanguageBrowserWindow), typeof(PadCropWindow),
                         typeof(MapEditorStatisticsWindow), typeof(PlayToolSettingsUI), typeof(MapEditorFileMenu),
                         typeof(MapEditorMenuHandler), typeof(MapEditorStatusBarMapName),
                         typeof(LevelEditorMousePositionReporter),
                     })
            {
                AddWindow(root, window);
            }

            // The New window's name warning holds its text, so hiding the warning hides the text.
            NewWindow newWindow = root.GetComponentInChildren<NewWindow>(true);
            UITransform nameWarning = AddChild<UITransform>(newWindow.transform, "NameWarning");
            SetField(newWindow, "NameWarning", nameWarning);
            SetField(newWindow, "NameWarningText", AddChild<UITextMesh>(nameWarning.transform, "NameWarningText"));

            // Windows whose rows are cloned from a hidden template row under the window. The
            // quick-play rows set their colour and faction controllers; that window is bound by its
            // interfaces (its Initialize builds the row pool).
            AddRowTemplate(root.GetComponentInChildren<LanguageBrowserWindow>(true), typeof(LanguageBrowserEntry));
            AddRowTemplate(root.GetComponentInChildren<MiniTutorialWindow>(true), typeof(MiniTutorialEntry));
            PlayToolSettingsUI playSettings = root.GetComponentInChildren<PlayToolSettingsUI>(true);
            AddRowTemplate(playSettings, typeof(PlayerToolSettingsEntry), typeof(TeamColorController), typeof(FactionUIController));
            SceneComponentBindings bindings = root.AddComponent<SceneComponentBindings>();
            bindings.Components.Add(playSettings);
            context.Installers.Insert(0, bindings);

            AddWindowContext<PropertyPanelInstaller>(root, typeof(MapEditorPropertiesPanelController));
            AddWindowContext<HierarchyPanelInstaller>(root, typeof(MapEditorHierarchyPanelController));
            AddWindowContext<MapSettingsToolUIInstaller>(root, typeof(UITransform));
            AddWindowContext<RandomEventsWindowInstaller>(root, typeof(UITransform));
            AddWindowContext<UploadToModIOWindowInstaller>(root, typeof(UITransform));

            // The mirror button and its popup menu (hidden until the button opens it), which holds
            // one button per mirror mode.
            GameObject mirrorButton = AddWindow(root, typeof(MapEditorMirrorButtonHandler));
            GameObject mirrorMenu = new GameObject("MirrorModeMenu", typeof(RectTransform));
            mirrorMenu.transform.SetParent(mirrorButton.transform);
            mirrorMenu.SetActive(false);
            SetField(mirrorButton.GetComponent<MapEditorMirrorButtonHandler>(), "_mirrorModeMenu", mirrorMenu);
            MirrorModeMenuInstaller mirrorInstaller = mirrorMenu.AddComponent<MirrorModeMenuInstaller>();
            mirrorInstaller.Settings.MirrorButton = mirrorButton.GetComponent<MapEditorMirrorButtonHandler>();
            context.Installers.Add(mirrorInstaller);

            // The gizmo menu: its button and the toggle prefab are blank serialized references of its
            // installer's settings; the foldout of gizmo toggles is saved hidden until the menu opens.
            GizmoMenuInstaller gizmoMenuInstaller = AddChild<GizmoMenuInstaller>(root.transform, "GizmoMenu");
            UITransform gizmoFoldout = AddChild<UITransform>(gizmoMenuInstaller.transform, "GizmoFoldoutTransform");
            gizmoFoldout.Active = false;
            SetField(gizmoMenuInstaller, "_settings", new GizmoMenu.Settings { GizmoFoldoutTransform = gizmoFoldout });
            context.Installers.Add(gizmoMenuInstaller);
        }

        /// <summary>A UI window object: the window's component on a UI transform under the scene root.</summary>
        private static GameObject AddWindow(GameObject root, Type window)
        {
            GameObject gameObject = new GameObject(window.Name, typeof(RectTransform));
            gameObject.transform.SetParent(root.transform);
            if (!typeof(UITransform).IsAssignableFrom(window))
            {
                gameObject.AddComponent<UITransform>();
            }
            gameObject.AddComponent(window);
            return gameObject;
        }

        private static void AddWindowContext<TInstaller>(GameObject root, Type window) where TInstaller : MonoInstaller
        {
            GameObject gameObject = AddWindow(root, window);
            GameObjectContext context = gameObject.AddComponent<GameObjectContext>();
            context.Installers.Add(gameObject.AddComponent<TInstaller>());
        }

        /// <summary>
        /// A window's hidden row template: a child of the window whose first component is set as
        /// the window's <c>_entryPrefab</c>.
        /// </summary>
        private static void AddRowTemplate(Component window, params Type[] components)
        {
            GameObject row = new GameObject(components[0].Name, typeof(RectTransform));
            row.transform.SetParent(window.transform);
            foreach (Type component in components)
            {
                row.AddComponent(component);
            }
            SetField(window, "_entryPrefab", row.GetComponent(components[0]));
        }

        /// <summary>An object that the scene holds under the parent, carrying the component.</summary>
        private static T AddChild<T>(Transform parent, string name) where T : Component
        {
            GameObject child = new GameObject(name, typeof(RectTransform));
            child.transform.SetParent(parent);
            return child.AddComponent<T>();
        }

        /// <summary>Sets a serialized field the way a scene file's data would.</summary>
        private static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
