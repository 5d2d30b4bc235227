/*
 * Places entities through the editor facade, hovers map tiles, and reads the details that
 * RuntimeSceneTooltipBehavior builds for the hovered tile. An empty tile yields plain details with
 * no title or text. A placed entity yields its name plus one formatted line per component.
 * Overridden component values on the placed entity replace the blueprint's values in those lines.
 */
using SongsOfConquest.Client.View;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor;
using UnityEngine;
using Xunit;

namespace LevelEditor.Tests
{
    public class TooltipTests
    {
        [Fact]
        public void HoveringAPlacedEntityShowsItsNameAndComponentLines()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var entities = session.Resolve<ILevelEditorFacade>().MapEntities;
            entities.Add(entities.Create(new Vector2Int(60, 60), 101));
            var tooltip = Object.FindObjectOfType<RuntimeSceneTooltipBehavior>();

            // (40,40) holds no entity, so this hover gives the empty case.
            session.Hover(new Vector2Int(40, 40));

            var empty = Assert.IsType<PlainTextDetails>(tooltip.CurrentDetails);
            Assert.Null(empty.Title);
            Assert.Null(empty.Text);

            session.Hover(new Vector2Int(60, 60));

            var details = Assert.IsType<LevelEditorMapEntityDetails>(tooltip.CurrentDetails);
            // Blueprint 101 is titled "Town". The lines are matched exactly, including the <hl>
            // markup and any trailing newline.
            Assert.Equal("Town", details.Title);
            Assert.Contains("Interactable: <hl>Yes</hl>", details.Texts);
            Assert.Contains("Vision <hl>4</hl>\n", details.Texts);
            Assert.Contains("Level: <hl>1</hl>\n", details.Texts);
        }

        [Fact]
        public void TheLinesShowThePlacedEntitysOverriddenValues()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var entities = session.Resolve<ILevelEditorFacade>().MapEntities;
            var town = entities.Create(new Vector2Int(60, 60), 101);
            // Overridable data comes from the blueprint's claimable component. It is cast to its
            // concrete type so that the view radius and identifier can be set.
            var claimable = (ClaimableComponentOverridableData)town.Blueprint.GetComponentBlueprint<ClaimableComponent>().CreateOverridableData();
            claimable.ViewRadius = 9;
            claimable.Identifier = "NorthGate";
            // The overrides are written into the entity's format before Add, so the placed entity
            // carries them.
            town.Format.OverrideDataWithComponent(session.Resolve<IObjectSerializer>(), claimable);
            entities.Add(town);
            var tooltip = Object.FindObjectOfType<RuntimeSceneTooltipBehavior>();
            session.Hover(new Vector2Int(40, 40)); // the tooltip is rebuilt when the hovered tile changes

            session.Hover(new Vector2Int(60, 60));

            var details = Assert.IsType<LevelEditorMapEntityDetails>(tooltip.CurrentDetails);
            // The overridden view radius of 9 appears in the Vision line in place of the
            // blueprint's 4.
            Assert.Contains("Vision <hl>9</hl>\n", details.Texts);
            Assert.Contains("Identifier: <hl>NorthGate</hl>", details.Texts);
        }
    }
}
