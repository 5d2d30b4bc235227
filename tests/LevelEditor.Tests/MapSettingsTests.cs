/*
 * Drives the map settings window through its UI in a live editor session and checks what reaches
 * the map's metadata and contents on confirm and on cancel. Window finds the window's root through
 * its installer, even while inactive. SelectTab, Type and ClickButton all search under that root,
 * so widget names resolve only inside this window. Tab switches and button clicks wait two frames
 * before the next step, while typed values are set directly on the input fields without waiting.
 */
using System.Linq;
using SongsOfConquest;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Economy;
using SongsOfConquest.LevelEditor;
using Xunit;

namespace LevelEditor.Tests
{
    public class MapSettingsTests
    {
        /// <summary>
        /// The true argument includes inactive objects, so the window is found even before it has
        /// been opened; the UITransform sits on the installer's own object.
        /// </summary>
        private static UITransform Window()
        {
            return UnityEngine.Object.FindObjectOfType<MapSettingsToolUIInstaller>(true).GetComponent<UITransform>();
        }

        private static void SelectTab(EditorSession session, string text)
        {
            // A tab button is matched by its prefab name prefix and its caption; if two tabs
            // shared a caption, First would pick the earlier one.
            Window().GetComponentsInChildren<UIButton>(true).First(x => x.name.StartsWith("TabButtonPrefab") && x.Text == text).Click();
            session.Frames(2);
        }

        private static void Type(EditorSession session, string field, string text)
        {
            // No frame is waited here; the value only has to stay in the field until confirm or
            // cancel reads it.
            session.Find<UITextMeshInputField>(field, Window()).InputFieldValue = text;
        }

        private static void ClickButton(EditorSession session, string name)
        {
            session.Find<UIButton>(name, Window()).Click();
            session.Frames(2);
        }

        [Fact]
        public void EditsInSeveralTabsLandInTheMetadataOnConfirm()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var map = session.Resolve<ILevelEditorFacade>().Serialization.GetMap();

            session.ClickMenu("Window", "Settings");
            Assert.True(session.Resolve<Fennelia.UI.Menu.IWindowManger>().Get<MapSettingsToolUI>().IsOpen);
            // Nine tab buttons are expected, counting inactive ones.
            Assert.Equal(9, Window().GetComponentsInChildren<UIButton>(true).Count(x => x.name.StartsWith("TabButtonPrefab")));

            Type(session, "InputField: Name", "Frostfell");
            session.Find<UIToggle>("Toggle: Random Events Enabled", Window()).ToggleValue = !map.Metadata.RandomEventsEnabled;
            SelectTab(session, "Resources");
            Type(session, "InputField: Gold", "5000");
            SelectTab(session, "Limitations");
            Type(session, "InputField: Player 1: commander level limit", "10");
            // A zero limit is typed for player 2 so the assertions can show that only player 1's
            // limit is kept.
            Type(session, "InputField: Player 2: commander level limit", "0");
            // The faction dropdown shows Wild Horde until one is picked.
            session.Find<UIToggle>("Toggle: Force faction", Window()).ToggleValue = true;
            SelectTab(session, "Banned Research");
            // Adds one banned research entry; the assertion below only checks that it is not
            // InvalidResearch.
            session.Find<UIButton>("Add", Window()).Click();
            // Switches away from the last edited tab before confirming, so the checks show that
            // edits on tabs no longer shown are still applied.
            SelectTab(session, "Resources");
            // Read before confirm, while the metadata still holds the old flag, so this is the
            // value the toggle was set to.
            bool randomEvents = !map.Metadata.RandomEventsEnabled;

            ClickButton(session, "ConfirmButton");

            Assert.False(session.Resolve<Fennelia.UI.Menu.IWindowManger>().Get<MapSettingsToolUI>().IsOpen);
            Assert.Equal("Frostfell", map.Metadata.Name);
            Assert.Equal(randomEvents, map.Metadata.RandomEventsEnabled);
            Assert.Equal(5000, map.Contents.StartingResources.GetResource(ResourceType.Gold).Amount);
            // Only positive limits are stored.
            var limit = Assert.Single(map.Metadata.CommanderLevelLimits);
            // Player 1 in the UI is stored as team 0, so the single entry is (0, 10).
            Assert.Equal((0, 10), (limit.Team, limit.Limit));
            Assert.Equal((int)FactionTypes.WildHorde, Assert.Single(map.Metadata.ForcedFactions).Faction.FactionIndex);
            Assert.NotEqual(ResearchTypes.InvalidResearch, Assert.Single(map.Metadata.BannedResearch).Research);
        }

        [Fact]
        public void CancelFromTheEditMenuWindowLeavesTheMetadata()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var map = session.Resolve<ILevelEditorFacade>().Serialization.GetMap();
            string name = map.Metadata.Name;

            session.ClickMenu("Edit", "Map Settings");
            Type(session, "InputField: Name", "Frostfell");
            SelectTab(session, "Limitations");
            // Cancel must also drop a forced faction name typed on the Limitations tab, not only
            // edits on the first tab.
            Type(session, "InputField: Force Faction Name", "Aria");
            ClickButton(session, "CancelButton");

            Assert.False(session.Resolve<Fennelia.UI.Menu.IWindowManger>().Get<MapSettingsToolUI>().IsOpen);
            Assert.Equal(name, map.Metadata.Name);
            Assert.Empty(map.Metadata.ForcedNames);
        }
    }
}
