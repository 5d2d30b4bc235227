/*
 * Presses keys through EditorSession and checks the resulting tool state. Digit keys pick toolbox
 * tools, Backspace returns to the camera, Ctrl with N opens the new map window, and X and Z step
 * the height tool's value.
 */
using SongsOfConquest.LevelEditor;
using UnityEngine.InputSystem;
using Xunit;

namespace LevelEditor.Tests
{
    public class HotkeyTests
    {
        /// <summary>Enters the editor and waits until the tool panel has chosen its starting tool.</summary>
        private static EditorSession EnterAndSettle()
        {
            var session = new EditorSession();
            session.EnterEditor();
            return session;
        }

        [Fact]
        public void ToolKeysChangeTheToolboxToolAndCtrlNOpensTheNewMapWindow()
        {
            using EditorSession session = EnterAndSettle();
            IToolbox toolbox = session.Resolve<IToolbox>();

            // Digit7 gives DrawRoad and Digit1 gives Camera.
            session.PressKey(Key.Digit7);
            Assert.Equal(Tool.DrawRoad, toolbox.Tool);
            session.PressKey(Key.Digit1);
            Assert.Equal(Tool.Camera, toolbox.Tool);

            // N with LeftCtrl must open NewWindow, which is searched for including inactive
            // objects.
            session.PressKey(Key.N, Key.LeftCtrl);
            Assert.True(UnityEngine.Object.FindObjectOfType<NewWindow>(true).IsOpen);
        }

        [Fact]
        public void CancelReturnsToTheCameraTool()
        {
            using EditorSession session = EnterAndSettle();
            IToolbox toolbox = session.Resolve<IToolbox>();
            session.PressKey(Key.Digit3);
            Assert.Equal(Tool.DrawTile, toolbox.Tool);

            session.PressKey(Key.Backspace);
            Assert.Equal(Tool.Camera, toolbox.Tool);
        }

        [Fact]
        public void XAndZStepTheToolsValueOncePerPress()
        {
            using EditorSession session = EnterAndSettle();
            IDrawHeightTool height = session.Resolve<IDrawHeightTool>();
            session.PressKey(Key.Digit5);
            // Starting from 3, a held X gives 4 and a Z press then gives 3 again.
            height.Value = 3;

            // A user's press lasts several frames.
            Keyboard.current.SetKeyDown(Key.X);
            session.Frames(5);
            // ReleaseAll lifts every key, and a frame passes so the release is seen before the
            // value is read.
            Keyboard.current.ReleaseAll();
            session.Frames(1);
            Assert.Equal(4, height.Value);

            session.PressKey(Key.Z);
            Assert.Equal(3, height.Value);
        }
    }
}
