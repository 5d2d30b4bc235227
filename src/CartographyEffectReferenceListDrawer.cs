/*
 * Draws a list of CartographyEffectReference values with GenericListDrawer, overriding only the
 * layout so the items sit side by side horizontally.
 */
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor {
    [FieldDrawer(typeof(System.Collections.Generic.List<Fennelia.Cartography.CartographyEffectReference>))]
    [Preserve]
    public class CartographyEffectReferenceListDrawer : GenericListDrawer {
        public CartographyEffectReferenceListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory) { }

        protected override bool ShouldDrawHorizontally() {
            return true;
        }
    }
}
