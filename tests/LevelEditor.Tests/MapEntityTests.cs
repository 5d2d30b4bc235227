using System.Linq;
using LevelEditor;
using SongsOfConquest.Client.UI;
using SongsOfConquest.LevelEditor;
using UnityEngine;
using Xunit;

namespace LevelEditor.Tests
{
    public class MapEntityTests
    {
        private static HierarchyEntityButton[] HierarchyButtons()
        {
            // Buttons of a collapsed section are inactive only through their parent.
            return Object.FindObjectsOfType<HierarchyEntityButton>(true).Where(x => x.gameObject.activeSelf && x.transform.parent.parent.gameObject.activeSelf).ToArray();
        }

        /// <summary>Clicks a button of the tool panel, named after its label's text.</summary>
        private static void ClickToolPanelButton(EditorSession session, string textKey)
        {
            var localization = session.Resolve<SongsOfConquest.Common.Localization.ILocalizationHandler>();
            session.Click("Button: " + localization.TryGetText(textKey, textKey + " (Unlocalized)"));
        }

        [Fact]
        public void PickedEntityIsPlacedListedSelectedDraggedAndErased()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var facade = session.Resolve<ILevelEditorFacade>();
            var toolbox = session.Resolve<IToolbox>();
            var cameraTool = session.Resolve<ICameraTool>();

            // Pick the town from the Player category of the entity picker and place it.
            session.Click("DrawMapEntitiesButton");
            ClickToolPanelButton(session, "LevelEditor/Category/Player");
            ClickToolPanelButton(session, "MapEntities/Town/Name");
            session.Drag(false, new Vector2Int(60, 60));

            var town = Assert.Single(facade.MapEntities.All);
            Assert.Equal(101, town.Blueprint.Id);
            Assert.Equal(new Vector2Int(60, 60), town.Position);
            Assert.NotNull(session.Resolve<ILevelEditorMapEntityViewManager>().GetViewHandler(town.Id));
            Assert.Same(town, Assert.Single(HierarchyButtons()).Entity);

            // A click on it selects it with the camera tool; pressing on it again drags it.
            session.Drag(false, new Vector2Int(60, 60));
            Assert.Equal(Tool.Camera, toolbox.Tool);
            Assert.Same(town, cameraTool.SelectedEntity);
            session.Drag(false, new Vector2Int(60, 60), new Vector2Int(62, 61), new Vector2Int(64, 63));
            Assert.Equal(new Vector2Int(64, 63), town.Position);
            Assert.Same(town, facade.MapEntities.GetAt(new Vector2Int(65, 63)));

            // The hierarchy's button selects it too, once its section is expanded.
            cameraTool.SelectMapEntity(null);
            var section = Object.FindObjectsOfType<HierarchyCategorySection>().Single();
            section.GetComponentsInChildren<UIButton>(true).First(x => x.name == "_expandButton").Click();
            HierarchyButtons()[0].GetComponentsInChildren<UIButton>(true).First().Click();
            Assert.Same(town, cameraTool.SelectedEntity);

            // The entity tool's right-drag erases it.
            session.Click("DrawMapEntitiesButton");
            session.Drag(true, new Vector2Int(64, 63));
            Assert.Empty(facade.MapEntities.All);
            Assert.Empty(HierarchyButtons());

            // An entity without a footprint holds its own tile: placed once, selected and erased there.
            ClickToolPanelButton(session, "LevelEditor/Category/Vision");
            ClickToolPanelButton(session, "MapEntities/Atmosphere/Name");
            session.Drag(false, new Vector2Int(50, 50));
            var atmosphere = Assert.Single(facade.MapEntities.All);
            session.Drag(false, new Vector2Int(50, 50));
            Assert.Same(atmosphere, cameraTool.SelectedEntity);
            session.Click("DrawMapEntitiesButton");
            session.Drag(true, new Vector2Int(50, 50));
            Assert.Empty(facade.MapEntities.All);
        }
    }
}
