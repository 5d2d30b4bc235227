/*
 * Checks that the start menu's adventure button loads the MapEditor scene in the adventure
 * context, with a new map whose width equals MapSize.Large cast to int.
 */
using SongsOfConquest.LevelEditor;
using UnityEngine.SceneManagement;
using Xunit;

namespace LevelEditor.Tests
{
    public class EnterEditorTests
    {
        [Fact]
        public void AdventureButtonOpensTheEditorWithALargeUnnamedMap()
        {
            using var session = new EditorSession();
            session.EnterEditor();

            Assert.Equal("MapEditor", SceneManager.GetActiveScene().name);
            var facade = session.Resolve<ILevelEditorFacade>();
            Assert.Equal(ContextIdentifier.Adventure, session.Resolve<ILevelEditorContext>().CurrentContext);
            Assert.Equal((int)SongsOfConquest.Common.Map.MapSize.Large, facade.Serialization.GetMap().Metadata.Size.x);
        }
    }
}
