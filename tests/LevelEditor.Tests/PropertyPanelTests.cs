/*
 * Exercises the property panel for the entity selected with the camera tool, overriding commander,
 * starting army, teleporter target, level and build site fields. It checks that each edit reaches
 * the entity's overridable data. Entities are created through the facade by blueprint id on fixed
 * tiles, selected with a drag on their tile, and read back with
 * TryCreateOverridableDataForComponent, which the helpers assert succeeds. Widget and
 * OverrideToggle find controls by object name inside the panel, and each edit follows turning on
 * the toggle of its override section. Tab titles and popup buttons are matched by text looked up
 * through the localization handler.
 */
using System.Linq;
using LevelEditor.UI;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities;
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
        /// <summary>
        /// Blueprint ids passed to Create for the entities these tests place.
        /// </summary>
        private const ushort CommanderSpawnpoint = 160;
        private const ushort Teleporter = 180;
        private const ushort Castle = 54;

        /// <summary>The widget of the selected entity's property panel with the given name.</summary>
        private static T Widget<T>(string name) where T : Component
        {
            // Found even while inactive, so that a closed panel fails the assertion below with
            // "panel open" rather than failing at the lookup.
            var panel = Object.FindObjectOfType<MapEditorPropertiesPanelController>(true);
            Assert.True(panel.gameObject.activeInHierarchy, "panel open");
            // Single throws if no widget, or more than one, has the name.
            return panel.GetComponentsInChildren<T>(true).Single(x => x.name == name);
        }

        /// <summary>The override toggle of the section that holds the named widget.</summary>
        private static UIToggle OverrideToggle(Component widget)
        {
            // GetComponentInParent takes the nearest ToggleOverrideSection above the widget, so a
            // widget in nested sections gets the innermost section's toggle.
            return widget.GetComponentInParent<ToggleOverrideSection>(true).GetComponentsInChildren<UIToggle>(true).First(x => x.name == "_toggle");
        }

        private static CommanderReference Commander(EditorSession session, ILevelEditorMapEntity entity)
        {
            // The data is created from the entity on each call, so the tests see an edit as soon
            // as it has been applied.
            Assert.True(entity.TryCreateOverridableDataForComponent<CommanderSpawnpointComponent, CommanderSpawnpointComponentOverridableData>(session.Resolve<IObjectSerializer>(), out var data));
            return data.Commander;
        }

        private static System.Collections.Generic.List<TroopReference> Army(EditorSession session, ILevelEditorMapEntity entity)
        {
            Assert.True(entity.TryCreateOverridableDataForComponent<CommanderSpawnpointComponent, CommanderSpawnpointComponentOverridableData>(session.Resolve<IObjectSerializer>(), out var data));
            return data.StartingArmy;
        }

        /// <summary>Selects the entity on the tile with the camera tool and opens the panel tab of the given overridable data.</summary>
        private static void SelectTab(EditorSession session, Vector2Int tile, string dataType)
        {
            // Drags on the single tile to select the entity there.
            session.Drag(false, tile);
            // Tab titles are localized under "LevelEditor/" followed by the data type's name,
            // which callers pass with nameof.
            string title = session.Resolve<ILocalizationHandler>().GetText("LevelEditor/" + dataType);
            Object.FindObjectOfType<MapEditorPropertiesPanelController>(true).GetComponentsInChildren<PropertyPanelTabButton>().Single(x => x.Text == title).Click();
            session.Frames(2);
        }

        /// <summary>Clicks the button of the open popup that shows the given text.</summary>
        private static void AnswerPopup(EditorSession session, string textKey)
        {
            string text = session.Resolve<ILocalizationHandler>().GetText(textKey);
            // The popup button is matched by its localized caption; Single fails if the caption is
            // missing or shown twice.
            Object.FindObjectOfType<SongsOfConquest.Client.Menu.Popup.PopupWindow>().Buttons.Single(x => x.Text == text).Click();
            session.Frames(2);
        }

        [Fact]
        public void OverriddenCommanderIsPickedFromTheShippedOnesAndCopiedToTheNearestTile()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var facade = session.Resolve<ILevelEditorFacade>();
            facade.MapEntities.Add(facade.MapEntities.Create(new Vector2Int(60, 60), CommanderSpawnpoint));
            // One frame passes after adding, before the spawnpoint is selected by dragging on its
            // tile.
            session.Frames(1);
            session.Drag(false, new Vector2Int(60, 60));
            var spawnpoint = Assert.Single(facade.MapEntities.All);
            // The panel shows the camera tool's selected entity, so the drag must have selected
            // the spawnpoint.
            Assert.Same(spawnpoint, session.Resolve<ICameraTool>().SelectedEntity);

            // The commander field lists the shipped commanders; overriding it and picking one writes it to the entity.
            var dropdown = Widget<UITextMeshDropdown>("Dropdown: Commander");
            string kelsey = session.Resolve<ILocalizationHandler>().GetText("Commanders/Kelsey/Name");
            int index = dropdown.Options.Select(x => x.Text).ToList().IndexOf(kelsey);
            // Requiring an index above 0 means Kelsey must appear after the first option.
            Assert.True(index > 0);
            Assert.True(Commander(session, spawnpoint).IsRandom);
            OverrideToggle(dropdown).ToggleValue = true;
            // The dropdown is changed only after its override is on; the commander is checked one
            // frame later.
            dropdown.DropdownValue = index;
            session.Frames(1);
            Assert.Equal(new CommanderReference("Kelsey"), Commander(session, spawnpoint));

            // Copy places a second spawnpoint with the same override beside it.
            session.Click("CopyButton");
            var copy = Assert.Single(facade.MapEntities.All, x => x != spawnpoint);
            Assert.Equal(CommanderSpawnpoint, copy.Blueprint.Id);
            // The copy lies within 2 tiles of the original by straight-line distance.
            Assert.True(Vector2Int.Distance(copy.Position, spawnpoint.Position) < 2f);
            Assert.Equal(new CommanderReference("Kelsey"), Commander(session, copy));

            // Turning the override off drops the picked commander.
            OverrideToggle(dropdown).ToggleValue = false;
            session.Frames(1);
            Assert.True(Commander(session, spawnpoint).IsRandom);
        }

        [Fact]
        public void ArmyEntryAddedToTheListIsPastedOntoAnotherSpawnpointOnlyWhenConfirmed()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var facade = session.Resolve<ILevelEditorFacade>();
            var source = facade.MapEntities.Create(new Vector2Int(40, 40), CommanderSpawnpoint);
            var target = facade.MapEntities.Create(new Vector2Int(50, 40), CommanderSpawnpoint);
            facade.MapEntities.Add(source);
            facade.MapEntities.Add(target);
            // Picks the camera tool so the drag below selects the source spawnpoint.
            session.Click("CameraButton");
            session.Drag(false, source.Position);

            // The list's section opens with its expand button; once overridden, the add button appends a troop.
            var army = Object.FindObjectOfType<MapEditorPropertiesPanelController>(true).GetComponentsInChildren<UIListView>(true).Single(x => x.Header.Text == "Starting Army");
            // The section is expanded before its override toggle is set; both controls are found
            // including inactive children.
            army.GetComponentInParent<ToggleOverrideSection>(true).GetComponentsInChildren<UIButton>(true).First(x => x.name == "_expandButton").Click();
            OverrideToggle(army).ToggleValue = true;
            session.Frames(1);
            // One troop is appended, so the source's army then holds exactly one entry.
            army.AddButton.Click();
            Assert.Single(Army(session, source));
            // An edit inside the entry reaches the entity.
            army.GetComponentsInChildren<UISlider>(true).Single().SliderValue = 3;
            Assert.Equal(3, Army(session, source).Single().Size);
            // The upgrade list offers the unit's own upgrades.
            var upgrade = army.GetComponentsInChildren<UITextMeshDropdown>(true).Last();
            Assert.Equal(2, upgrade.Options.Count);
            upgrade.DropdownValue = 1;
            Assert.Equal(TroopUpgradeType.Technology, Army(session, source).Single().UpgradeType);

            // Pasting asks first: No leaves the other spawnpoint as it was; Yes gives it the copied army on its own tile.
            session.Click("CopyToClipboardButton");
            session.Drag(false, target.Position);
            session.Click("PasteFromClipboardButton");
            AnswerPopup(session, "Common/No");
            // Declining leaves the target's army empty.
            Assert.Empty(Army(session, target));
            session.Click("PasteFromClipboardButton");
            AnswerPopup(session, "Common/Yes");
            Assert.Single(Army(session, target));
            // Pasting does not move the target from (50, 40).
            Assert.Equal(new Vector2Int(50, 40), target.Position);
        }

        [Fact]
        public void TeleporterTargetOffersTheTeleportersNamedOnTheMap()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var facade = session.Resolve<ILevelEditorFacade>();
            var north = facade.MapEntities.Create(new Vector2Int(40, 40), Teleporter);
            var south = facade.MapEntities.Create(new Vector2Int(50, 40), Teleporter);
            facade.MapEntities.Add(north);
            facade.MapEntities.Add(south);
            session.Click("CameraButton");

            SelectTab(session, north.Position, nameof(TeleportNodeComponentOverridableData));
            // The name field is picked by its shown text "Name", among active input fields only.
            var name = Object.FindObjectOfType<MapEditorPropertiesPanelController>(true).GetComponentsInChildren<UITextMeshInputField>().Single(x => x.Text == "Name");
            OverrideToggle(name).ToggleValue = true;
            // The north teleporter is named before the south one is selected, so the south target
            // list can already offer it.
            name.InputFieldValue = "North";

            SelectTab(session, south.Position, nameof(TeleportNodeComponentOverridableData));
            var target = Widget<UITextMeshDropdown>("Dropdown: Target");
            // The options are the localized None entry followed by the named teleporter; the
            // unnamed south teleporter is not offered.
            Assert.Equal(new[] { session.Resolve<ILocalizationHandler>().GetText("LevelEditor/None"), "North" }, target.Options.Select(x => x.Text));
            OverrideToggle(target).ToggleValue = true;
            // Option 1 is "North", which is stored as the target's identifier.
            target.DropdownValue = 1;
            Assert.True(south.TryCreateOverridableDataForComponent<TeleportNodeComponent, TeleportNodeComponentOverridableData>(session.Resolve<IObjectSerializer>(), out var data));
            Assert.Equal("North", data.Target.Identifier);
        }

        [Fact]
        public void CastleKeepsItsLastGoodLevelAndItsBuildSitesOfferTheBuildingsOfTheirSize()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var facade = session.Resolve<ILevelEditorFacade>();
            var castle = facade.MapEntities.Create(new Vector2Int(40, 40), Castle);
            facade.MapEntities.Add(castle);
            session.Click("CameraButton");
            var serializer = session.Resolve<IObjectSerializer>();

            // A cleared or half-typed number leaves the last good level in place.
            SelectTab(session, castle.Position, nameof(LevelComponentOverridableData));
            var level = Object.FindObjectOfType<MapEditorPropertiesPanelController>(true).GetComponentsInChildren<UITextMeshInputField>().Single(x => x.Text == "Level");
            OverrideToggle(level).ToggleValue = true;
            // "4" is a valid level, then an empty string and a lone minus sign are not, so the
            // stored level stays 4.
            level.InputFieldValue = "4";
            level.InputFieldValue = "";
            level.InputFieldValue = "-";
            Assert.True(castle.TryCreateOverridableDataForComponent<LevelComponent, LevelComponentOverridableData>(serializer, out var levelData));
            Assert.Equal(4, levelData.Level);

            // The medium site offers the conversion buildings that fit it and shows the starting Marketplace; a pick reaches the entity.
            SelectTab(session, castle.Position, nameof(HasBuildSitesComponentOverridableData));
            var site = Object.FindObjectOfType<MapEditorPropertiesPanelController>(true).GetComponentsInChildren<UITextMeshDropdown>(true).Single(x => x.Text == "Medium build site");
            // Only buildings that fit a medium site are listed, with Empty first.
            Assert.Equal(new[] { "Empty", "Dwelling 1", "Marketplace", "Large research building" }, site.Options.Select(x => x.Text));
            Assert.Equal("Marketplace", site.Options[site.DropdownValue].Text);
            OverrideToggle(site).ToggleValue = true;
            // Option 1 is Dwelling 1, read back at index 1 of InitialBuildingReferences.
            site.DropdownValue = 1;
            Assert.True(castle.TryCreateOverridableDataForComponent<HasBuildSitesComponent, HasBuildSitesComponentOverridableData>(serializer, out var sites));
            Assert.Equal(ConvertTownBuildingType.Dwelling1, sites.InitialBuildingReferences[1].ConversionBuilding);
        }
    }
}
