/*
 * Draws a list of CartographyStandaloneDecorationReference values with GenericListDrawer,
 * overriding only the layout choice so the list is drawn horizontally.
 */
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor {
    [FieldDrawer(typeof(System.Collections.Generic.List<Fennelia.Cartography.CartographyStandaloneDecorationReference>))]
    [Preserve]
    public class CartographyStandaloneDecorationReferenceListDrawer : GenericListDrawer {
        public CartographyStandaloneDecorationReferenceListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory) { }

        protected override bool ShouldDrawHorizontally() {
            return true;
        }
    }
}
