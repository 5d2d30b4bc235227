/*
 * Resizes the map through the pad and crop window, opened from its menu entries, and checks the
 * new size and where a painted tile ends up. Both modes share one PadCropWindow. Its single slider
 * sets the pad amount or the crop size, and in crop mode two input fields give the X and Y
 * offsets.
 */
using System.Linq;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor;
using SongsOfConquest.LevelEditor.LanguageBrowser;
using UnityEngine;
using Xunit;

namespace LevelEditor.Tests
{
    public class PadCropTests
    {
        [Fact]
        public void PadAddsTilesOnEverySideAndCropKeepsTheChosenSquare()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var facade = session.Resolve<ILevelEditorFacade>();
            var window = Object.FindObjectOfType<PadCropWindow>(true);
            // Type 2 is painted at (5, 5) as a marker to follow through each resize.
            facade.Render.DrawType(new Vector2Int(5, 5), 2);
            int large = (int)MapSize.Large;

            session.Click("Item: Pad");
            Assert.True(window.IsOpen);
            window.GetComponentsInChildren<UISlider>().Single().SliderValue = 3;
            session.Click("_applyButton");
            Assert.False(window.IsOpen);
            // Padding by 3 adds 3 tiles on every side: the size grows by 6 and the marker moves
            // from (5, 5) to (8, 8).
            Assert.Equal(Vector2Int.one * (large + 6), facade.Serialization.GetMap().Metadata.Size);
            Assert.Equal(2, facade.Render.GetTypeAt(new Vector2Int(8, 8)));

            session.Click("Item: Crop");
            window.GetComponentsInChildren<UISlider>().Single().SliderValue = 20;
            var inputs = window.GetComponentsInChildren<UITextMeshInputField>();
            inputs[0].InputFieldValue = "4";
            inputs[1].InputFieldValue = "6";
            session.Click("_applyButton");
            Assert.Equal(Vector2Int.one * 20, facade.Serialization.GetMap().Metadata.Size);
            // Cropping a 20 by 20 square at X 4, Y 6 moves the marker from (8, 8) to (8 - 4, 8 -
            // 6) = (4, 2).
            Assert.Equal(2, facade.Render.GetTypeAt(new Vector2Int(4, 2)));

            // Each opening starts from what its controls show: pad 0, then crop the full size at X 2, Y 0.
            session.Click("Item: Pad");
            session.Click("_applyButton");
            Assert.Equal(Vector2Int.one * 20, facade.Serialization.GetMap().Metadata.Size);
            session.Click("Item: Crop");
            window.GetComponentsInChildren<UITextMeshInputField>()[0].InputFieldValue = "2";
            session.Click("_applyButton");
            // Cropping at X 2 with the full size of 20 leaves 18 columns and all 20 rows, giving
            // (18, 20).
            Assert.Equal(new Vector2Int(18, 20), facade.Serialization.GetMap().Metadata.Size);
        }
    }
}
