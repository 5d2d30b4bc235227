/*
 * Draws a list of CartographyRoadReference values with GenericListDrawer, overriding only
 * ShouldDrawHorizontally so the entries appear in a horizontal row.
 */
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor {
    [FieldDrawer(typeof(System.Collections.Generic.List<Fennelia.Cartography.CartographyRoadReference>))]
    [Preserve]
    public class CartographyRoadReferenceListDrawer : GenericListDrawer {
        public CartographyRoadReferenceListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory) { }

        protected override bool ShouldDrawHorizontally() {
            return true;
        }
    }
}
