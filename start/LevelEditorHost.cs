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

            GameObject root = new GameObject("MapEditor");
            root.AddComponent<Canvas>();
            SceneContext context = root.AddComponent<SceneContext>();

            LevelEditorInstaller editorInstaller = root.AddComponent<LevelEditorInstaller>();
            SetField(editorInstaller, "_adventureMapEntityManifest", MapEntityManifest.Create(MapEntityManifest.AdventureDataFile));
            SetField(editorInstaller, "_battleMapEntityManifest", MapEntityManifest.Create(MapEntityManifest.BattleDataFile));
            editorInstaller.LevelEditorConsoleCommandsPrefab = EngineHost.CreatePrefab("LevelEditorConsoleCommands", typeof(LevelEditorDebugConsoleCommands));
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
                         typeof(MapEditorMenuHandler), typeof(MapEditorMirrorButtonHandler), typeof(MapEditorStatusBarMapName),
                         typeof(LevelEditorMousePositionReporter),
                     })
            {
                AddWindow(root, window);
            }

            AddWindowContext<PropertyPanelInstaller>(root, typeof(MapEditorPropertiesPanelController));
            AddWindowContext<HierarchyPanelInstaller>(root, typeof(MapEditorHierarchyPanelController));
            AddWindowContext<MapSettingsToolUIInstaller>(root, typeof(UITransform));
            AddWindowContext<RandomEventsWindowInstaller>(root, typeof(UITransform));
            AddWindowContext<UploadToModIOWindowInstaller>(root, typeof(UITransform));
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

        /// <summary>Sets a serialized field the way a scene file's data would.</summary>
        private static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
