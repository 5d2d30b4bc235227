using System;
using System.IO;
using System.Linq;
using LevelEditorStart;
using SongsOfConquest.Client.UI;
using UnityEngine;
using Xunit;
using Zenject;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LevelEditor.Tests
{
    /// <summary>
    /// Drives the program as a user would: boots the start into a fresh data folder, runs frames and
    /// clicks the scene's buttons.
    /// </summary>
    public sealed class EditorSession : IDisposable
    {
        public string DataFolder { get; }

        /// <summary>Boots into the given data folder (a restart when an earlier session used it), else a fresh one.</summary>
        public EditorSession(string dataFolder = null)
        {
            DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "level-editor-tests", Guid.NewGuid().ToString("N"));
            // The devices keep their state across boots: each session starts with nothing held.
            UnityEngine.InputSystem.Keyboard.current.ReleaseAll();
            UnityEngine.InputSystem.Mouse.current.leftButton.SetPressed(false);
            UnityEngine.InputSystem.Mouse.current.rightButton.SetPressed(false);
            UnityEngine.InputSystem.Mouse.current.SetPosition(new Vector2(Screen.width / 2f, Screen.height / 2f));
            LevelEditorHost.Boot(DataFolder);
            Frames(2);
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                LevelEditorHost.RunFrame();
            }
        }

        public UIButton Button(string name)
        {
            return UnityEngine.Object.FindObjectsOfType<UIButton>(true).First(x => x.name == name);
        }

        public void Click(string name)
        {
            Button(name).Click();
            Frames(2);
        }

        /// <summary>The component on the named object (inactive ones too), under the given one when given.</summary>
        public T Find<T>(string name, Component under = null) where T : Component
        {
            return (under != null ? under.GetComponentsInChildren<T>(true) : UnityEngine.Object.FindObjectsOfType<T>(true)).First(x => x.name == name);
        }

        /// <summary>Opens the menu bar's menu titled <paramref name="menu"/> and clicks its item showing <paramref name="item"/>.</summary>
        public void ClickMenu(string menu, string item)
        {
            var entry = UnityEngine.Object.FindObjectsOfType<SongsOfConquest.Client.Menu.MenuBarEntry>(true).First(x => x.Header.Text == menu);
            entry.Header.Click();
            entry.Buttons.First(x => x.Text == item).Click();
            Frames(3);
        }

        /// <summary>
        /// Enters the map editor from the start menu in the given context, and waits until the tool
        /// panel has picked its starting tool (0.1 s after it opens).
        /// </summary>
        public void EnterEditor(bool battle = false)
        {
            Click(battle ? "CreateBattleMapButton" : "CreateAdventureMapButton");
            Frames(10);
        }

        public T Resolve<T>()
        {
            return UnityEngine.Object.FindObjectOfType<SceneContext>().Container.Resolve<T>();
        }

        /// <summary>The screen point over the centre of a map tile.</summary>
        public Vector2 ScreenPoint(Vector2Int tile)
        {
            Vector3 world = Resolve<SongsOfConquest.LevelEditor.ILevelEditorFacade>().Render.PointToWorld(tile);
            Vector3 screen = Camera.main.WorldToScreenPoint(world);
            return new Vector2(screen.x, screen.y);
        }

        /// <summary>Moves the mouse over a map tile, no button pressed, and runs frames.</summary>
        public void Hover(Vector2Int tile)
        {
            UnityEngine.InputSystem.Mouse.current.SetPosition(ScreenPoint(tile));
            Frames(2);
        }

        /// <summary>Presses a mouse button over the first tile, drags over the others and releases.</summary>
        public void Drag(bool rightButton, params Vector2Int[] tiles)
        {
            UnityEngine.InputSystem.Controls.ButtonControl button = rightButton ? UnityEngine.InputSystem.Mouse.current.rightButton : UnityEngine.InputSystem.Mouse.current.leftButton;
            UnityEngine.InputSystem.Mouse.current.SetPosition(ScreenPoint(tiles[0]));
            button.SetPressed(true);
            Frames(1);
            foreach (Vector2Int tile in tiles)
            {
                UnityEngine.InputSystem.Mouse.current.SetPosition(ScreenPoint(tile));
                Frames(1);
            }
            button.SetPressed(false);
            Frames(2);
        }

        /// <summary>Presses a key while holding the given modifiers, then releases them all.</summary>
        public void PressKey(UnityEngine.InputSystem.Key key, params UnityEngine.InputSystem.Key[] modifiers)
        {
            foreach (UnityEngine.InputSystem.Key modifier in modifiers)
            {
                UnityEngine.InputSystem.Keyboard.current.SetKeyDown(modifier);
            }
            UnityEngine.InputSystem.Keyboard.current.SetKeyDown(key);
            Frames(1);
            UnityEngine.InputSystem.Keyboard.current.ReleaseAll();
            Frames(1);
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(DataFolder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
