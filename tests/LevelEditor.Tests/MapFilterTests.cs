using SongsOfConquest;
using SongsOfConquest.LevelEditor;
using SongsOfConquest.LevelEditor.MapFilters;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace LevelEditor.Tests
{
    public class MapFilterTests
    {
        private static Texture2D Overlay(string name)
        {
            return (Texture2D)GameObject.Find(name).GetComponent<MeshRenderer>().material.mainTexture;
        }

        [Fact]
        public void HeightFilterShowsThePaintedHeightUntilTurnedOff()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            session.Frames(10);
            // No menu or key of the editor turns a filter on: the filter manager that the editor's
            // installer binds is driven directly.
            var filters = session.Resolve<MapFilterManager>();
            filters.SetActive(LevelEditorMapFilter.Height, true);
            var tile = new Vector2Int(30, 40);
            float before = Overlay("Map Height Filter Visualizer").GetPixel(tile.x, tile.y).g;

            session.Click("DrawHeightButton");
            session.PressKey(Key.PageUp);
            session.PressKey(Key.PageUp);
            session.Drag(false, tile);
            session.Frames(1);

            float after = Overlay("Map Height Filter Visualizer").GetPixel(tile.x, tile.y).g;
            Assert.True(after > before);
            filters.SetActive(LevelEditorMapFilter.Height, false);
            session.Frames(1);
            Assert.Null(GameObject.Find("Map Height Filter Visualizer"));
        }

        [Fact]
        public void GridAndOutOfBoundsFiltersCoverTheWholeMap()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var filters = session.Resolve<MapFilterManager>();
            int width = session.Resolve<ILevelEditorFacade>().Serialization.GetMap().Metadata.Size.x;

            filters.SetActive(LevelEditorMapFilter.Grid, true);
            filters.SetActive(LevelEditorMapFilter.OutOfBounds, true);

            Mesh grid = GameObject.Find("Map Height Filter Visualizer").GetComponent<MeshFilter>().mesh;
            Texture2D bounds = Overlay("Out Of Bounds Filter Visualizer");
            Assert.Equal(4 * (width + 1), grid.vertices.Length);
            Assert.Equal(width, bounds.width);
            // Only conquest maps keep a fog margin, so an adventure map's edge is inside bounds.
            Assert.Equal(Color.gray, bounds.GetPixel(0, 0));
        }
    }
}
