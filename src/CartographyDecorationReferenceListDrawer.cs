/*
 * Draws a list of CartographyDecorationReference values with GenericListDrawer, changing only the
 * layout so the entries are laid out horizontally.
 */
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor {
    [FieldDrawer(typeof(System.Collections.Generic.List<Fennelia.Cartography.CartographyDecorationReference>))]
    [Preserve]
    public class CartographyDecorationReferenceListDrawer : GenericListDrawer {
        public CartographyDecorationReferenceListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory) { }

        protected override bool ShouldDrawHorizontally() {
            return true;
        }
    }
}
