using System.Linq;
using SongsOfConquest.Client.MapEntities;
using SongsOfConquest.LevelEditor;
using UnityEngine;
using Xunit;

namespace LevelEditor.Tests
{
    public class EntityBehaviourTests
    {
        private const ushort GoldPile = 69;

        private static string ActiveVariant(LevelEditorMapEntityViewHandler handler)
        {
            var controller = handler.View.GetComponentInChildren<VariantController>();
            return controller.transform.Cast<Transform>().Single(x => x.gameObject.activeSelf).name;
        }

        [Fact]
        public void PlacedEntityViewShowsTheVariantTheCycleButtonPicks()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            session.Frames(10);
            var facade = session.Resolve<ILevelEditorFacade>();
            facade.MapEntities.Add(facade.MapEntities.Create(new Vector2Int(60, 60), GoldPile));
            session.Frames(1);
            var goldPile = Assert.Single(facade.MapEntities.All);
            var handler = session.Resolve<ILevelEditorMapEntityViewManager>().GetViewHandler(goldPile.Id);

            // The view's variant controller was injected with the entity and shows the tile's variation.
            Assert.Equal("Variant0", ActiveVariant(handler));

            // Selecting it with the camera tool offers the cycle button, which steps the variation under it.
            session.Click("CameraButton");
            session.Drag(false, new Vector2Int(60, 60));
            Assert.Same(goldPile, session.Resolve<ICameraTool>().SelectedEntity);
            session.Click("CycleVariantButton");
            Assert.Equal("Variant1", ActiveVariant(handler));
            session.Click("CycleVariantButton");
            session.Click("CycleVariantButton");
            Assert.Equal("Variant0", ActiveVariant(handler));
        }
    }
}
