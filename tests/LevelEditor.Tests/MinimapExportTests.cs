/*
 * Checks the editor's minimap window and its export menu entries in a live session. The first test
 * follows the window as a new map loads, as the View menu toggles it, and as a tile is repainted.
 * The second paints one tile and reads back the PNG files that the export entries write to Unity's
 * temporary cache path. It then compares their pixel colours with the generated minimap.
 */
using System.IO;
using Minimap;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor;
using SongsOfConquest.LevelEditor.MiniMap;
using UnityEngine;
using Xunit;

namespace LevelEditor.Tests
{
    public class MinimapExportTests
    {
        /// <summary>
        /// The tile painted in both tests; its neighbour at (6, 5) is expected to have a different
        /// colour.
        /// </summary>
        private static readonly Vector2Int Painted = new Vector2Int(5, 5);

        [Fact]
        public void MinimapWindowShowsTheLoadedMapAndTheViewMenuTogglesIt()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var facade = session.Resolve<ILevelEditorFacade>();
            var window = Object.FindObjectOfType<MapEditorMiniMapWindow>(true);
            var preview = session.Find<MiniMapPreviewHandler>("_previewHandler", window);
            Assert.True(window.IsOpen);

            facade.Serialization.NewEmptyLevel("small", MapSize.Small);
            // The preview follows the new level, one pixel per tile on each side.
            Assert.Equal(Vector2Int.one * (int)MapSize.Small, preview.MapSize);

            session.Click("Item: Minimap");
            Assert.False(window.IsOpen);
            Assert.False(preview.gameObject.activeSelf);
            session.Click("Item: Minimap");
            Assert.True(window.IsOpen);

            int changes = 0;
            session.Resolve<IMinimapProvider>().OnMapChanged += () => changes++;
            facade.Render.DrawType(Painted, 2);
            session.Frames(2);
            // This only shows that OnMapChanged fired at least once after painting, not how many
            // times.
            Assert.True(changes > 0);
        }

        [Fact]
        public void ExportEntriesWriteThePaintedMinimapAsPngAtOneAndFiveTimesItsSize()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var facade = session.Resolve<ILevelEditorFacade>();
            facade.Render.DrawType(Painted, 2);
            session.Frames(2);
            Color32 tile = facade.Render.GenerateMinimap().GetPixel(Painted.x, Painted.y);
            // Guards the pixel checks below: if the painted tile matched its neighbour, a pixel
            // read one tile off could still pass.
            Assert.NotEqual(tile, (Color32)facade.Render.GenerateMinimap().GetPixel(Painted.x + 1, Painted.y));

            session.Click("Item: Minimap1x");
            session.Click("Item: Minimap5x");
            session.Click("Item: Minimap");
            session.Click("Item: Minimap1x With Icons");

            string cache = Application.temporaryCachePath;
            Texture2D x1 = Read(Path.Combine(cache, "unnamedlevel.png"));
            Texture2D x5 = Read(Path.Combine(cache, "unnamedlevel5x.png"));
            // The editor starts on a large map, so the 1x export is as wide as the map is in
            // tiles.
            Assert.Equal((int)MapSize.Large, x1.width);
            Assert.Equal(5 * (int)MapSize.Large, x5.width);
            Assert.Equal(tile, (Color32)x1.GetPixel(Painted.x, Painted.y));
            // At five times the size each tile covers a 5 by 5 block, and adding 2 samples its
            // centre, so tile (5, 5) is read at pixel (27, 27).
            Assert.Equal(tile, (Color32)x5.GetPixel(5 * Painted.x + 2, 5 * Painted.y + 2));
            Assert.Equal((int)MapSize.Large, Read(Path.Combine(cache, "unnamedlevelWithIcons.png")).width);
            Assert.True(Object.FindObjectOfType<MapEditorMiniMapWindow>(true).IsOpen);
        }

        private static Texture2D Read(string path)
        {
            // LoadImage resizes the texture to the decoded PNG, so the 2 by 2 starting size does
            // not matter.
            var texture = new Texture2D(2, 2);
            Assert.True(texture.LoadImage(File.ReadAllBytes(path)));
            return texture;
        }
    }
}
