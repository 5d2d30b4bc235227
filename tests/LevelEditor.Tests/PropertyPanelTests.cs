using System.Linq;
using LevelEditor.UI;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor;
using UnityEngine;
using Xunit;

namespace LevelEditor.Tests
{
    public class PropertyPanelTests
    {
        private const ushort CommanderSpawnpoint = 160;

        /// <summary>The widget of the selected entity's property panel with the given name.</summary>
        private static T Widget<T>(string name) where T : Component
        {
            var panel = Object.FindObjectOfType<MapEditorPropertiesPanelController>(true);
            Assert.True(panel.gameObject.activeInHierarchy, "panel open");
            return panel.GetComponentsInChildren<T>(true).Single(x => x.name == name);
        }

        /// <summary>The override toggle of the section that holds the named widget.</summary>
        private static UIToggle OverrideToggle(Component widget)
        {
            return widget.GetComponentInParent<ToggleOverrideSection>(true).GetComponentsInChildren<UIToggle>(true).First(x => x.name == "_toggle");
        }

        private static CommanderReference Commander(EditorSession session, ILevelEditorMapEntity entity)
        {
            Assert.True(entity.TryCreateOverridableDataForComponent<CommanderSpawnpointComponent, CommanderSpawnpointComponentOverridableData>(session.Resolve<IObjectSerializer>(), out var data));
            return data.Commander;
        }

        [Fact]
        public void OverriddenCommanderIsPickedFromTheShippedOnesAndCopiedToTheNearestTile()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            session.Frames(10);
            var facade = session.Resolve<ILevelEditorFacade>();
            facade.MapEntities.Add(facade.MapEntities.Create(new Vector2Int(60, 60), CommanderSpawnpoint));
            session.Frames(1);
            session.Drag(false, new Vector2Int(60, 60));
            var spawnpoint = Assert.Single(facade.MapEntities.All);
            Assert.Same(spawnpoint, session.Resolve<ICameraTool>().SelectedEntity);

            // The commander field lists the shipped commanders; overriding it and picking one writes it to the entity.
            var dropdown = Widget<UITextMeshDropdown>("Dropdown: DataTypes/CommanderSpawnpointComponentOverridableData/Commander");
            string kelsey = session.Resolve<ILocalizationHandler>().GetText("Commanders/Kelsey/Name");
            int index = dropdown.Options.Select(x => x.Text).ToList().IndexOf(kelsey);
            Assert.True(index > 0);
            Assert.True(Commander(session, spawnpoint).IsRandom);
            OverrideToggle(dropdown).ToggleValue = true;
            dropdown.DropdownValue = index;
            session.Frames(1);
            Assert.Equal(new CommanderReference("Kelsey"), Commander(session, spawnpoint));

            // Copy places a second spawnpoint with the same override beside it.
            session.Click("CopyButton");
            var copy = Assert.Single(facade.MapEntities.All, x => x != spawnpoint);
            Assert.Equal(CommanderSpawnpoint, copy.Blueprint.Id);
            Assert.True(Vector2Int.Distance(copy.Position, spawnpoint.Position) < 2f);
            Assert.Equal(new CommanderReference("Kelsey"), Commander(session, copy));

            // Turning the override off drops the picked commander.
            OverrideToggle(dropdown).ToggleValue = false;
            session.Frames(1);
            Assert.True(Commander(session, spawnpoint).IsRandom);
        }
    }
}
