/*
 * Draws lists of BuildSiteReference through GenericListDrawer but forbids adding, removing and
 * reordering entries, so only the existing entries can be edited.
 */
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(System.Collections.Generic.List<BuildSiteReference>))]
    [Preserve]
    public class BuildSiteReferenceListDrawer : GenericListDrawer
    {
        protected override bool CanAddEntries => false;
        protected override bool CanRemoveEntries => false;
        protected override bool CanMoveEntries => false;

        public BuildSiteReferenceListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        {
        }
    }
}
