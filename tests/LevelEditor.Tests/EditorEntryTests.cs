/*
 * Covers entering and leaving the editor: the start menu's adventure and battle buttons, the
 * context switcher, the back button, Escape, the pause menu and reopening the previous map. Scenes
 * are checked by the active scene's name, and the editor's context and map are checked through
 * resolved services. Restart tests build a second EditorSession on the first one's DataFolder, so
 * the settings and maps the first one writes are there for the second.
 */
using System.IO;
using SongsOfConquest.Client.MapGenerators;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor;
using SongsOfConquest.Server.Adventure.Map.Provider;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

namespace LevelEditor.Tests
{
    public class EditorEntryTests
    {
        [Fact]
        public void BattleButtonOpensTheBattleEditorAndTheSwitcherReturnsToTheStartMenu()
        {
            using var session = new EditorSession();
            session.EnterEditor(battle: true);

            Assert.Equal("MapEditor", SceneManager.GetActiveScene().name);
            Assert.Equal(ContextIdentifier.Battle, session.Resolve<ILevelEditorContext>().CurrentContext);
            MapFormat map = session.Resolve<ILevelEditorFacade>().Serialization.GetMap();
            Assert.Equal(Constants.Battle.DEFAULT_MAP_SIZE, map.Metadata.Size);
            // Every tile of a fresh battle map is Ground1; TypesArray holds bytes, hence the cast.
            Assert.All(map.Contents.TypesArray, type => Assert.Equal((byte)TileType.Ground1, type));

            // The switcher leaves the editor for the context scene, from which EnterEditor without
            // battle opens the adventure context again.
            session.Click("SwitchContextButton");
            Assert.Equal("LevelEditorContextScene", SceneManager.GetActiveScene().name);
            session.EnterEditor();
            Assert.Equal(ContextIdentifier.Adventure, session.Resolve<ILevelEditorContext>().CurrentContext);
        }

        [Fact]
        public void StartMenuBackButtonAndEscapeGoToTheMainMenu()
        {
            using var session = new EditorSession();
            session.Click("BackButton");
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

            // A second session checks Escape from a fresh start menu, because the first one has
            // already left for the main menu.
            using var again = new EditorSession();
            again.PressKey(Key.Escape);
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        }

        [Theory]
        [InlineData("Main menu")]
        [InlineData("Quit to desktop")]
        public void EscapeInTheEditorOpensThePauseMenu(string choice)
        {
            using var session = new EditorSession();
            session.EnterEditor();
            session.PressKey(Key.Escape);
            session.Click("Button: " + choice);

            // Main menu is checked by the scene it loads; Quit to desktop is checked only through
            // EngineHost.QuitRequested.
            if (choice == "Main menu")
            {
                Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            }
            else
            {
                Assert.True(EngineHost.QuitRequested);
            }
        }

        [Fact]
        public void ThePreviousMapReopensAfterARestart()
        {
            using var first = new EditorSession();
            first.EnterEditor();
            // Saving under a name gives the restart a map to reopen, and five frames pass before
            // the next session starts.
            first.Resolve<ILevelEditorFacade>().Serialization.SaveLevel("kept map");
            first.Frames(5);

            // Sharing first.DataFolder lets the restarted session find the saved map and the
            // remembered previous level.
            using var restarted = new EditorSession(first.DataFolder);
            restarted.EnterEditor();
            Assert.Equal("kept map", restarted.Resolve<ILevelEditorFacade>().Serialization.GetMap().Metadata.PathName);

            // Each context keeps its own previous map: the battle editor opens a new one.
            restarted.Click("SwitchContextButton");
            restarted.EnterEditor(battle: true);
            Assert.Equal("unnamedlevel", restarted.Resolve<ILevelEditorFacade>().Serialization.GetMap().Metadata.PathName);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void WithoutAutoLoadOrWithTheMapGoneANewLargeEmptyMapOpens(bool autoLoad)
        {
            using var first = new EditorSession();
            first.EnterEditor();
            first.Resolve<ILevelEditorFacade>().Serialization.SaveLevel("kept map");
            first.Frames(5);
            // With autoLoad false, the setting is turned off. With true, the setting stays on but
            // the saved file is deleted. Either way there is no previous map to open.
            first.Resolve<IClientSettings>().LevelEditorAutoLoadPrevious = autoLoad;
            if (autoLoad)
            {
                // The path comes from the level serializer for the adventure level named "kept
                // map", the same name saved above.
                File.Delete(first.Resolve<ILocalLevelSerializer>().GetFilePath(LevelType.Adventure, "kept map").Path);
            }

            using var restarted = new EditorSession(first.DataFolder);
            restarted.EnterEditor();
            MapFormat map = restarted.Resolve<ILevelEditorFacade>().Serialization.GetMap();
            Assert.Equal("unnamedlevel", map.Metadata.PathName);
            // MapSize.Large cast to int is the side length, so the expected size is the square
            // (Large, Large).
            Assert.Equal(Vector2Int.one * (int)MapSize.Large, map.Metadata.Size);
        }
    }
}
