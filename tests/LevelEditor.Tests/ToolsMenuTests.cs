/*
 * Opens the editor, runs the Tools and Edit menu commands against the loaded map, and checks tile
 * types through IMapManager and the raw TypesArray. The Bandaid and type fixer checks edit the
 * map's type array directly or paint with a theme sub-tool first. The copy/paste check records a
 * tile, overwrites it with the tile tool, then pastes.
 */
using System.Linq;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor;
using UnityEngine;
using Xunit;

namespace LevelEditor.Tests
{
    public class ToolsMenuTests
    {
        /// <summary>
        /// The caller owns the returned session and disposes it with using.
        /// </summary>
        private static EditorSession OpenEditor()
        {
            var session = new EditorSession();
            session.EnterEditor();
            // The tool panel picks its starting tool 0.1 s after the editor opens.
            session.Frames(10);
            return session;
        }

        [Fact]
        public void BandaidAndTypeFixerRepairTheOpenMap()
        {
            using var session = OpenEditor();
            var map = session.Resolve<IMapManager>();
            MapFormat format = session.Resolve<ILevelEditorFacade>().Serialization.GetMap();
            var seabed = new Vector2Int(10, 10);
            // The type at (10,10) is written straight into the serialized type array as 0,
            // bypassing the editor's tools, to leave a tile that Bandaid must repair.
            format.Contents.TypesArray[format.PointToIndex(seabed)] = 0;

            session.ClickMenu("Tools", "Bandaid");
            // Bandaid rewrites the zeroed tile to Arid.
            Assert.Equal((byte)TypesChangeableByLevelEditing.Arid, format.Contents.TypesArray[format.PointToIndex(seabed)]);

            // Theme 2 painted over the empty map's type 3 tiles: the fixer moves them to type 2.
            var barya = new Vector2Int(30, 30);
            // The empty map starts with type 3 at (30,30). This precondition is what the fixer is
            // expected to change.
            Assert.Equal(3, map.GetType(barya));
            session.Click("DrawThemeButton");
            // The sub-tool button is named "Button: " plus the localized theme text, with the
            // unlocalized fallback used when no text is found.
            string theme2 = "Button: " + session.Resolve<ILocalizationHandler>().TryGetText("LevelEditor/Themes/2", "LevelEditor/Themes/2 (Unlocalized)");
            // Only the active button with that name is clicked, because FindObjectsOfType can
            // return more than one match.
            Object.FindObjectsOfType<MapEditorSubToolButton>().First(x => x.Active && x.name == theme2).Click();
            session.Drag(false, barya);
            session.ClickMenu("Tools", "Barya Type Fixer");
            Assert.Equal(2, map.GetType(barya));
        }

        [Fact]
        public void PasteRestoresTheTilesCopiedFromTheEditMenu()
        {
            using var session = OpenEditor();
            var map = session.Resolve<IMapManager>();
            var tile = new Vector2Int(20, 20);
            byte before = map.GetType(tile);
            // Copy runs before painting, so the clipboard holds the original type of the tile.
            session.ClickMenu("Edit", "Copy");

            session.Click("DrawTileButton");
            session.Drag(false, tile);
            Assert.NotEqual(before, map.GetType(tile));

            session.ClickMenu("Edit", "Paste");
            Assert.Equal(before, map.GetType(tile));
        }
    }
}
