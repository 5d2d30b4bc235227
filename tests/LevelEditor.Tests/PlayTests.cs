/*
 * Checks the editor's Play menu: starting a quick play game from a saved map, and the play
 * settings window that lists one row per player. SaveAs goes through the File menu's save dialog
 * and waits five frames, since both tests need the map on disk before using the Play menu. Rows
 * gathers the instantiated row clones in hierarchy order, so rows[0] is the first player listed.
 */
using System.IO;
using System.Linq;
using SongsOfConquest;
using SongsOfConquest.Client.Menu;
using SongsOfConquest.Client.Menu.Loading;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Adventure;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor;
using SongsOfConquest.Server.Adventure.Map.Provider;
using UnityEngine;
using Xunit;

namespace LevelEditor.Tests
{
    public class PlayTests
    {
        private static void SaveAs(EditorSession session, string name)
        {
            session.ClickMenu("File", "Save As...");
            // The input field is found by name across the whole scene, not under a particular
            // window.
            session.Find<UITextMeshInputField>("_inputField").InputFieldValue = name;
            session.Click("_saveGameButton");
            session.Frames(5);
        }

        private static PlayerToolSettingsEntry[] Rows()
        {
            // Only objects named as clones are kept, and sorting by sibling index puts them in
            // their hierarchy order.
            return Object.FindObjectsOfType<PlayerToolSettingsEntry>().Where(x => x.name.EndsWith("(Clone)")).OrderBy(x => x.transform.GetSiblingIndex()).ToArray();
        }

        [Fact]
        public void SaveAndPlayStartsAQuickPlayGameOnTheSavedMap()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var map = session.Resolve<ILevelEditorFacade>().Serialization.GetMap();
            SaveAs(session, "skirmish");

            session.ClickMenu("Play", "Save And Play");
            session.Frames(5);

            // The loader is cast to SceneLoader to reach the container of the game session it last
            // started.
            var game = ((SceneLoader)session.Resolve<IMenuSystem>().SceneLoader).LastSessionContainer;
            Assert.NotNull(game);
            var start = game.Resolve<LevelStartInfo>();
            Assert.Equal(AdventureGameMode.Local_QuickPlay, start.Mode);
            Assert.Equal(MapProviderType.Local, start.MapProviderData.type);
            // The game loads the map from the file saved as "skirmish", and that file must exist.
            Assert.Equal("skirmish", Path.GetFileNameWithoutExtension(start.MapProviderData.path));
            Assert.True(File.Exists(start.MapProviderData.path));
            // The game runs with the settings stored in the map, whose first team is made human.
            var settings = game.Resolve<QuickPlaySettings>();
            // Same checks for one and the same instance, not an equal copy: the game uses the
            // map's own settings object.
            Assert.Same(map.Metadata.QuickPlaySettings, settings);
            Assert.Equal(QuickPlaySettings.AiMode.Off, settings.Players[0].AiMode);
        }

        [Fact]
        public void PlaySettingsShowOneRowPerPlayerAndLockForcedNames()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var facade = session.Resolve<ILevelEditorFacade>();
            var serializer = session.Resolve<IObjectSerializer>();
            // Two castles owned by the first two teams make a two-player map once it is saved.
            foreach ((int x, StartingTeamType team) in new[] { (40, StartingTeamType.Team1), (60, StartingTeamType.Team2) })
            {
                var castle = facade.MapEntities.Create(new Vector2Int(x, 40), 54);
                // The same starting team is set on both the claimable data and the town data of
                // each castle.
                castle.Format.OverrideDataWithComponent(serializer, new ClaimableComponentOverridableData { StartingTeam = new StartingTeamInfo { Team = team } });
                castle.Format.OverrideDataWithComponent(serializer, new AgnosticTownComponentOverridableData { StartingTeam = new StartingTeamInfo { Team = team } });
                facade.MapEntities.Add(castle);
            }
            session.ClickMenu("Window", "Settings");
            var settingsWindow = Object.FindObjectOfType<MapSettingsToolUIInstaller>(true).GetComponent<UITransform>();
            // The tab button is found by its caption alone.
            settingsWindow.GetComponentsInChildren<UIButton>(true).First(x => x.Text == "Limitations").Click();
            // The name forced here is what later locks the first row's name button.
            session.Find<UITextMeshInputField>("InputField: Force Faction Name", settingsWindow).InputFieldValue = "Aria";
            session.Find<UIButton>("ConfirmButton", settingsWindow).Click();
            // The map is saved after confirming, so the saved file carries both the castles and
            // the forced name.
            SaveAs(session, "duel");

            session.ClickMenu("Play", "Play Settings");

            PlayerToolSettingsEntry[] rows = Rows();
            Assert.Equal(2, rows.Length);
            // One row each, with ids 1 and 2, for the two teams that own a castle.
            Assert.Equal(new[] { "1", "2" }, rows.Select(x => session.Find<UITextMesh>("_txtId", x).Text));
            // The first player has the forced name, so its name button is disabled and its lock
            // image shown; the second row stays editable.
            Assert.False(session.Find<UIButton>("_btnName", rows[0]).Interactable);
            Assert.True(session.Find<UIImage>("_nameLock", rows[0]).Active);
            Assert.True(session.Find<UIButton>("_btnName", rows[1]).Interactable);

            // The open window edits the working settings; cancel reloads them from the map, where
            // the forced name wins.
            session.Find<UIButton>("_cancelButton", Object.FindObjectOfType<PlayToolSettingsUI>()).Click();
            // After cancel, none of the row clones remain.
            Assert.Empty(Rows());
            session.ClickMenu("Play", "Play Settings");
            Assert.Equal("Aria", session.Find<UITextMesh>("_txtName", Rows()[0]).Text);
        }
    }
}
