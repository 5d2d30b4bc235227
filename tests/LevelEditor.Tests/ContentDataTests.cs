/*
 * Checks that saving through the Save As dialog fills the map metadata's player counts from
 * castles' claimable data. Entities are added straight through the facade, the dialog is driven by
 * button clicks, and the metadata is read after a few frames.
 */
using SongsOfConquest;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor;
using UnityEngine;
using Xunit;

namespace LevelEditor.Tests
{
    public class ContentDataTests
    {
        [Fact]
        public void SavingCountsOnlyCastlesWhoseTeamWasSetAsPlayers()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var facade = session.Resolve<ILevelEditorFacade>();
            var serializer = session.Resolve<IObjectSerializer>();
            // One castle keeps the blueprint's data (its team never set), one is given to team 1.
            facade.MapEntities.Add(facade.MapEntities.Create(new Vector2Int(40, 40), 54));
            var owned = facade.MapEntities.Create(new Vector2Int(60, 40), 54);
            // Overriding the claimable component data with a starting team of Team1 is what marks
            // this castle as a player; the other castle gets no override at all.
            owned.Format.OverrideDataWithComponent(serializer, new ClaimableComponentOverridableData { StartingTeam = new StartingTeamInfo { Team = StartingTeamType.Team1 } });
            facade.MapEntities.Add(owned);

            session.ClickMenu("File", "Save As...");
            session.Find<UITextMeshInputField>("_inputField").InputFieldValue = "oneplayer";
            session.Click("_saveGameButton");
            // The asserts run only after five frames pass, so the name and counts are checked once
            // the save click has been handled.
            session.Frames(5);

            var metadata = facade.Serialization.GetMap().Metadata;
            Assert.Equal("oneplayer", metadata.PathName);
            // Only one of the two castles counts: both Players and HumanPlayers equal 1.
            Assert.Equal(1, metadata.Players);
            Assert.Equal(1, metadata.HumanPlayers);
        }
    }
}
