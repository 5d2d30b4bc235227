/*
 * Drives the editor's console commands by submitting command strings to QuantumConsole inside an
 * entered editor session. It then reads the map back through the resolved facade to check each
 * command's effect.
 */
using System.Linq;
using QFSW.QC;
using SongsOfConquest.LevelEditor;
using UnityEngine;
using Xunit;

namespace LevelEditor.Tests
{
    public class ConsoleTests
    {
        [Fact]
        public void CropCommandResizesTheMapAndInfoReportsIt()
        {
            using var session = new EditorSession();
            session.EnterEditor();

            // After cropping with the arguments 0 0 40 30, the map's size must be exactly (40,
            // 30), and editor-info's returned text must report that same size.
            QuantumConsole.Submit("editor-crop 0 0 40 30");

            Assert.Equal(new Vector2Int(40, 30), session.Resolve<ILevelEditorFacade>().Serialization.GetMap().Metadata.Size);
            Assert.Equal("The current map is (40, 30)", QuantumConsole.Submit("editor-info"));
        }

        [Fact]
        public void TerrainCommandsKeepHeightsBetweenZeroAndEight()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            ILevelEditorFacade facade = session.Resolve<ILevelEditorFacade>();

            // Raising by 20 must stop at 8 on every tile. One lower with no count then takes each
            // tile to 7, a single step, and lowering by 20 stops at 0.
            QuantumConsole.Submit("editor-heighten-terrain 20");
            Assert.All(facade.Serialization.GetMap().Contents.ElevationsArray, height => Assert.Equal(8, height));
            QuantumConsole.Submit("editor-lower-terrain");
            Assert.All(facade.Serialization.GetMap().Contents.ElevationsArray, height => Assert.Equal(7, height));
            QuantumConsole.Submit("editor-lower-terrain 20");
            Assert.All(facade.Serialization.GetMap().Contents.ElevationsArray, height => Assert.Equal(0, height));
        }
    }
}
