/*
 * Paints a three-tile stroke with the tile tool, then drives undo and redo through Ctrl+Z/Ctrl+Y,
 * the header buttons and the Edit menu, and compares tile types with those recorded before and
 * after painting. Refresh, from F5 and from the Edit menu, is counted through the cartography
 * facade's OnRebuilt event.
 */
using Fennelia.Cartography;
using SongsOfConquest.Common.Map;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace LevelEditor.Tests
{
    public class UndoRedoTests
    {
        /// <summary>
        /// Three adjacent tiles along row 20 are painted in one drag.
        /// </summary>
        private static readonly Vector2Int[] Stroke = { new Vector2Int(20, 20), new Vector2Int(21, 20), new Vector2Int(22, 20) };

        /// <summary>
        /// The helper returns the open session and puts out the map and the first tile's type
        /// before painting. The assertion guarantees that painting changed the first tile, so undo
        /// has a difference to restore.
        /// </summary>
        private static EditorSession OpenEditorAndPaint(out IMapManager map, out byte before)
        {
            var session = new EditorSession();
            session.EnterEditor();
            // The tool panel picks its starting tool 0.1 s after the editor opens.
            session.Frames(10);
            map = session.Resolve<IMapManager>();
            before = map.GetType(Stroke[0]);
            session.Click("DrawTileButton");
            session.Drag(false, Stroke);
            Assert.NotEqual(before, map.GetType(Stroke[0]));
            return session;
        }

        [Fact]
        public void CtrlZAfterAStrokeRestoresThePaintedTilesAndCtrlYPaintsThemAgain()
        {
            using var session = OpenEditorAndPaint(out var map, out byte before);
            byte painted = map.GetType(Stroke[0]);

            session.PressKey(Key.Z, Key.LeftCtrl);
            // One Ctrl+Z restores all three tiles, so the whole drag is a single undo step.
            Assert.All(Stroke, tile => Assert.Equal(before, map.GetType(tile)));

            session.PressKey(Key.Y, Key.LeftCtrl);
            Assert.All(Stroke, tile => Assert.Equal(painted, map.GetType(tile)));
        }

        [Fact]
        public void EditMenuAndHeaderButtonsUndoRedoAndRefresh()
        {
            using var session = OpenEditorAndPaint(out var map, out byte before);
            byte painted = map.GetType(Stroke[0]);

            session.Click("_btnUndo");
            Assert.Equal(before, map.GetType(Stroke[0]));
            session.Click("_btnRedo");
            Assert.Equal(painted, map.GetType(Stroke[0]));

            session.ClickMenu("Edit", "Undo");
            Assert.Equal(before, map.GetType(Stroke[0]));

            // The counter is subscribed after the undo and redo steps, so only the two refreshes
            // below add to it.
            int rebuilt = 0;
            session.Resolve<ICartographyFacade>().OnRebuilt += () => rebuilt++;
            session.PressKey(Key.F5);
            session.ClickMenu("Edit", "Refresh");
            Assert.Equal(2, rebuilt);
        }
    }
}
