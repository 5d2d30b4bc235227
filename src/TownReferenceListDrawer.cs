/*
 * Registers the list drawer for List<TownReference> fields, reusing GenericListDrawer with entries
 * laid out horizontally.
 */
using System.Collections.Generic;
using SongsOfConquest.Common.Entities.Adventure;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(List<TownReference>))]
    [Preserve]
    public class TownReferenceListDrawer : GenericListDrawer
    {
        public TownReferenceListDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(fieldFactory)
        {
        }

        /// <summary>
        /// True makes the base list drawer place entries side by side.
        /// </summary>
        protected override bool ShouldDrawHorizontally()
        {
            return true;
        }
    }
}
