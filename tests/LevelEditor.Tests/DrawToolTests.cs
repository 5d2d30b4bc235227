/*
 * Tests the editor's drawing tools end to end. Each test opens the editor, waits for the tool
 * panel, picks a tool by clicking its button, and chooses a value through the panel's value
 * buttons or a key. It then drags the mouse over tiles and reads the painted layer back through
 * IMapManager. Between strokes, the tool's IDrawValueTool state (Value, Mode, Size) is read
 * directly. Mirror mode, erase, sampling, brush size and decoration variations are each traced as
 * one stroke and the tiles it should change.
 */
using System;
using System.Linq;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using Object = UnityEngine.Object;

namespace LevelEditor.Tests
{
    public class DrawToolTests
    {
        /// <summary>
        /// The caller owns the returned session; every test here takes it with using.
        /// </summary>
        private static EditorSession OpenEditor()
        {
            var session = new EditorSession();
            session.EnterEditor();
            // The tool panel picks its starting tool 0.1 s after the editor opens.
            session.Frames(10);
            return session;
        }

        /// <summary>Clicks the tool panel's last value button, if the tool shows any.</summary>
        private static bool ClickLastValueButton()
        {
            // Only active buttons whose names start with "Button: " count as value buttons, so
            // other sub-tool buttons in the panel are skipped.
            var values = Object.FindObjectsOfType<MapEditorSubToolButton>().Where(x => x.Active && x.name.StartsWith("Button: ")).ToArray();
            values.LastOrDefault()?.Click();
            // Returns false when the tool shows no value buttons, so the caller can pick the value
            // another way.
            return values.Length > 0;
        }

        [Fact]
        public void StrokeWithMirrorModeXPaintsBothHalves()
        {
            using var session = OpenEditor();
            // The mirror button is found as the "_button" child of the mirror handler; choosing
            // mode X afterwards makes strokes also land reflected across the map's width.
            session.Find<UIButton>("_button", Object.FindObjectOfType<MapEditorMirrorButtonHandler>()).Click();
            session.Click("ModeButtonX");
            session.Click("DrawTileButton");
            var map = session.Resolve<IMapManager>();
            // The mirrored column is width minus one minus x: for x = 50 that is width - 51, and
            // for x = 51 it is width - 52.
            int width = session.Resolve<ILevelEditorFacade>().Serialization.GetMap().Metadata.Size.x;
            // The mirror tile must not already be type 1, or the later assert would pass without
            // any mirroring.
            Assert.NotEqual(1, map.GetType(new Vector2Int(width - 51, 60)));

            // Dragging from (50, 60) to (51, 60) paints two tiles, so both of their mirrors are
            // checked.
            session.Drag(false, new Vector2Int(50, 60), new Vector2Int(51, 60));

            Assert.Equal(1, map.GetType(new Vector2Int(50, 60)));
            Assert.Equal(1, map.GetType(new Vector2Int(width - 51, 60)));
            Assert.Equal(1, map.GetType(new Vector2Int(width - 52, 60)));
        }

        [Fact]
        public void EveryDrawToolPaintsTheValueChosenInThePanel()
        {
            using var session = OpenEditor();
            var toolbox = session.Resolve<IToolbox>();
            var map = session.Resolve<IMapManager>();
            // Each draw tool's button is paired with the reader for the layer it paints, so one
            // loop checks them all.
            var tools = new (string Button, Func<Vector2Int, byte> Read)[]
            {
                ("DrawTileButton", map.GetType),
                ("DrawCustomTypeButton", map.GetCustomType),
                ("DrawThemeButton", map.GetTheme),
                ("DrawHeightButton", map.GetElevation),
                ("DrawDecorationButton", map.GetDecoration),
                ("DrawEffectButton", map.GetEffect),
                ("DrawRoadButton", map.GetRoad),
                ("DrawBridgeButton", map.GetBridge),
                ("DrawWaterButton", map.GetWater),
                ("DrawStandaloneDecorationButton", map.GetStandaloneDecoration),
            };
            var tile = new Vector2Int(40, 20);
            foreach (var (button, read) in tools)
            {
                session.Click(button);
                // The height tool has no value buttons; its value comes from the header.
                if (!ClickLastValueButton())
                {
                    session.PressKey(Key.PageUp);
                }
                // The expected value is taken from the tool the toolbox now holds, cast to
                // IDrawValueTool, so the check follows whatever the panel or PageUp chose.
                int value = ((IDrawValueTool)toolbox.GetTool(toolbox.Tool)).Value;
                // Each tool gets a fresh tile three rows further on, (40, 23), (40, 26) and so on,
                // so an earlier stroke cannot satisfy a later assert.
                tile.y += 3;
                // The tile must differ before painting, or the stroke would prove nothing.
                Assert.NotEqual(value, read(tile));

                session.Drag(false, tile);

                // On failure the message names the tool's button, the value found and the value
                // expected.
                Assert.True(value == read(tile), $"{button} painted {read(tile)}, not {value}");
            }
        }

        [Fact]
        public void EraseSampleBrushSizeAndVariationsChangeWhatAStrokePaints()
        {
            using var session = OpenEditor();
            var map = session.Resolve<IMapManager>();
            session.Click("DrawThemeButton");
            ClickLastValueButton();
            // The tool is resolved by its Tool value so its Value, Mode and Size can be read after
            // each step.
            var tool = (IDrawValueTool)session.Resolve<IToolbox>().GetTool(Tool.DrawTheme);
            var painted = new Vector2Int(30, 30);
            session.Drag(false, painted);
            int paintedValue = tool.Value;
            // The value must be nonzero, because the erase checks below expect 0 and would
            // otherwise not be told apart from the painted tile.
            Assert.NotEqual(0, paintedValue);

            // The right button erases for the length of its drag only.
            session.Drag(true, painted);
            Assert.Equal(0, map.GetTheme(painted));
            Assert.Equal(DrawMode.Draw, tool.Mode);

            // Held Alt samples the clicked tile's value and returns to drawing.
            session.Drag(false, painted);
            // Picking the first value button moves the tool's value away from the painted one, so
            // the Alt sample below has something to restore.
            Object.FindObjectsOfType<MapEditorSubToolButton>().First(x => x.Active && x.name.StartsWith("Button: ")).Click();
            Assert.NotEqual(paintedValue, tool.Value);
            // A frame runs after pressing and after releasing Alt, so the key is down during the
            // drag and up again before the asserts.
            Keyboard.current.SetKeyDown(Key.LeftAlt);
            session.Frames(1);
            session.Drag(false, painted);
            Keyboard.current.SetKeyUp(Key.LeftAlt);
            session.Frames(1);
            // Sampling the painted tile gives back paintedValue.
            Assert.Equal(paintedValue, tool.Value);
            Assert.Equal(DrawMode.Draw, tool.Mode);

            // "]" widens the brush to size 2, which paints the tiles next to the stroke as well.
            session.PressKey(Key.RightBracket);
            Assert.Equal(2, tool.Size);
            // With size 2, a stroke at (60, 60) reaches (61, 60) but not (62, 60), so the brush
            // covers the clicked tile and one neighbour on that side.
            session.Drag(false, new Vector2Int(60, 60));
            Assert.Equal(paintedValue, map.GetTheme(new Vector2Int(61, 60)));
            Assert.NotEqual(paintedValue, map.GetTheme(new Vector2Int(62, 60)));

            // The header's erase button keeps the left button erasing until draw is chosen again.
            session.Click("eraseButton");
            // This is a left-button drag, yet the tile ends at 0.
            session.Drag(false, painted);
            Assert.Equal(0, map.GetTheme(painted));

            // A decoration stroke steps the tile's variation unless the header's toggle turns that off.
            session.Click("DrawDecorationButton");
            ClickLastValueButton();
            var varied = new Vector2Int(70, 70);
            var plain = new Vector2Int(72, 70);
            // The variation is read before the stroke so the expected value after it is that
            // number plus one.
            byte variation = map.GetVariation(varied);
            session.Drag(false, varied);
            Assert.Equal(variation + 1, map.GetVariation(varied));
            session.Click("variationToggleButton");
            // The second stroke uses (72, 70), and its variation is compared against the value
            // read from (70, 70), so the test takes both tiles to start with the same variation.
            session.Drag(false, plain);
            Assert.Equal(variation, map.GetVariation(plain));
        }
    }
}
