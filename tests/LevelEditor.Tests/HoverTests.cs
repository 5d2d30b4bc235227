using System.Linq;
using LevelEditor.UI.StatusBar;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Client.View.Menu.Cursor;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace LevelEditor.Tests
{
    public class HoverTests
    {
        private const ushort Castle = 54;
        private const ushort Town = 101;

        /// <summary>Places an entity through the editor facade.</summary>
        private static void Place(EditorSession session, Vector2Int tile, ushort blueprint)
        {
            var entities = session.Resolve<ILevelEditorFacade>().MapEntities;
            var entity = entities.Create(tile, blueprint);
            entities.Add(entity);
            // One frame lets the new entity appear in the scene before the caller hovers over it
            // or searches for it.
            session.Frames(1);
        }

        [Fact]
        public void HoveringAPlacedEntityMarksItsTilesDarkensTheCursorAndReportsTheTile()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            // The first entity gets id 0, the id the highlight utility starts out holding as marked
            // (its own comment says a first call for id 0 deactivates the marker), so the town is
            // the second one.
            Place(session, new Vector2Int(50, 50), Castle);
            Place(session, new Vector2Int(60, 60), Town);
            // Digit1 selects the camera tool for the hover checks.
            session.PressKey(Key.Digit1);
            var cursor = (CursorManager)session.Resolve<ICursorManager>();
            var marker = Object.FindObjectsOfType<MapEntitySelectionMarker>(true).Single();
            var readout = session.Find<UITextMesh>("_mousePositionText");

            // An empty tile gives the default cursor, a hidden marker, and a readout that starts
            // "(40 , 40, " with the elevation after it.
            session.Hover(new Vector2Int(40, 40));

            Assert.Equal(CursorType.Default, cursor.Current);
            Assert.False(marker.gameObject.activeSelf);
            Assert.StartsWith("(40 , 40, ", readout.Text);

            // (61, 60) lies on the town placed at (60, 60), which covers the tiles (60, 60) and
            // (61, 60).
            session.Hover(new Vector2Int(61, 60));

            Assert.Equal(CursorType.DarkMode, cursor.Current);
            Assert.True(marker.gameObject.activeSelf);
            Assert.Equal(new[] { new Vector2Int(60, 60), new Vector2Int(61, 60) }, marker.MarkedTiles);
            // The readout's third number is the tile's elevation, read from the facade's renderer
            // for the same tile; note the space before the first comma.
            byte elevation = session.Resolve<ILevelEditorFacade>().Render.GetElevationAt(new Vector2Int(61, 60));
            Assert.Equal($"(61 , 60, {elevation})", readout.Text);
        }

        [Fact]
        public void TheEntityToolPreviewsItsEntityOnFreeTilesOnly()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            Place(session, new Vector2Int(60, 60), Town);
            // Digit2 switches to the tool that previews entities.
            session.PressKey(Key.Digit2);
            var facade = session.Resolve<ILevelEditorFacade>();

            // On an occupied tile, no "Map Entity Preview" object exists and the cursor darkens.
            session.Hover(new Vector2Int(60, 60));

            Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), x => x.name == "Map Entity Preview");
            Assert.Equal(CursorType.DarkMode, ((CursorManager)session.Resolve<ICursorManager>()).Current);

            session.Hover(new Vector2Int(45, 52));

            // On a free tile, exactly one preview exists and it holds child objects.
            var preview = Object.FindObjectsOfType<Transform>().Single(x => x.name == "Map Entity Preview");
            Assert.True(preview.childCount > 0);
            Vector3 tile = facade.Render.PointToWorld(new Vector2Int(45, 52));
            // The preview sits half a tile off the tile's world point in x and z: the tile's x
            // equals the preview's x plus 0.5, to three decimals.
            Assert.Equal(tile.x, preview.position.x + 0.5f, 3);
            Assert.Equal(tile.z, preview.position.z + 0.5f, 3);
            Assert.Equal(CursorType.Default, ((CursorManager)session.Resolve<ICursorManager>()).Current);
        }

        [Fact]
        public void NamesShowWhileTheInfoKeyIsHeld()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            Place(session, new Vector2Int(60, 60), Town);
            // Shown counts only active NameView objects, since FindObjectsOfType without true
            // skips inactive ones.
            NameView[] Shown() => Object.FindObjectsOfType<NameView>().ToArray();
            Assert.Empty(Shown());

            Keyboard.current.SetKeyDown(Key.I);
            session.Frames(2);

            Assert.Equal("Town", Assert.Single(Shown()).Text);

            Keyboard.current.SetKeyUp(Key.I);
            session.Frames(2);

            Assert.Empty(Shown());
        }

        [Fact]
        public void TheStatusBarNamesTheLoadedMap()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var text = session.Find<UITextMesh>("_mapNameText", Object.FindObjectOfType<MapEditorStatusBarMapName>());
            // A new map shows as "Unnamed level" in the status bar, while its PathName in the
            // other tests reads "unnamedlevel".
            Assert.Equal("Map: Unnamed level", text.Text);

            // Creating a new empty level with a name updates the text within two frames.
            session.Resolve<ILevelEditorFacade>().Serialization.NewEmptyLevel("Coastline", MapSize.Small);
            session.Frames(2);

            Assert.Equal("Map: Coastline", text.Text);
        }
    }
}
