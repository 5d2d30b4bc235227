/*
 * Adds, edits and deletes a custom random event through the random events window, checking the
 * map's CustomRandomEvents list after each step. The window is found through its installer before
 * it is opened. The list is fetched once at the start, so the assertions rely on it being the same
 * collection that the window edits while this map stays loaded.
 */
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor;
using Xunit;

namespace LevelEditor.Tests
{
    public class RandomEventsTests
    {
        [Fact]
        public void AddedEventIsSelectedEditedAndDeleted()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var events = session.Resolve<ILevelEditorFacade>().Serialization.GetMap().Metadata.CustomRandomEvents;
            var window = UnityEngine.Object.FindObjectOfType<RandomEventsWindowInstaller>(true).GetComponent<UITransform>();

            session.ClickMenu("Window", "Random Events");
            Assert.True(session.Resolve<Fennelia.UI.Menu.IWindowManger>().Get<RandomEventsWindow>().IsOpen);
            session.Click("AddNewEventButton");
            var randomEvent = Assert.Single(events);

            // The event's button in the list selects it and shows its fields.
            session.Click("EventButtonPrefab(Clone)");
            session.Find<UITextMeshInputField>("InputField: Unique Name", window).InputFieldValue = "Harvest Festival";
            // The typed text is parsed into the event, so "5" becomes turn 5.
            session.Find<UITextMeshInputField>("InputField: Turn", window).InputFieldValue = "5";
            Assert.Equal("Harvest Festival", randomEvent.UniqueName);
            Assert.Equal(5, randomEvent.Turn);

            session.Click("DeleteEventButton");
            Assert.Empty(events);
            // The list button for the deleted event is hidden rather than destroyed, since it can
            // still be found.
            Assert.False(session.Find<UIButton>("EventButtonPrefab(Clone)", window).gameObject.activeSelf);

            // A map that loads drops the selection, which belongs to the map before it.
            session.Click("AddNewEventButton");
            session.Click("EventButtonPrefab(Clone)");
            session.Resolve<ILevelEditorFacade>().Serialization.NewEmptyLevel("other", MapSize.Small);
            session.Frames(2);
            // A hidden delete button shows that no event is selected any more.
            Assert.False(session.Find<UIButton>("DeleteEventButton", window).gameObject.activeSelf);
        }
    }
}
