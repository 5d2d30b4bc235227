/*
 * Draws a list of ClaimableReference values with GenericListDrawer, overriding only the layout so
 * that each element is laid out horizontally.
 */
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor {
    [FieldDrawer(typeof(System.Collections.Generic.List<SongsOfConquest.Common.Entities.Adventure.ClaimableReference>))]
    [Preserve]
    public class ClaimableReferenceListDrawer : GenericListDrawer {
        public ClaimableReferenceListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory) { }

        protected override bool ShouldDrawHorizontally() {
            return true;
        }
    }
}
