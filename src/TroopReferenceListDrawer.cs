/*
 * Registers the list drawer for List<TroopReference> fields, laying entries out side by side and
 * capping their number.
 */
using System.Collections.Generic;
using SongsOfConquest.Common;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(List<TroopReference>))]
    [Preserve]
    public class TroopReferenceListDrawer : GenericListDrawer
    {
        /// <summary>
        /// Replaces the base list drawer's entry limit with 9.
        /// </summary>
        protected override int MaxEntries => 9;


        public TroopReferenceListDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(fieldFactory)
        {
        }

        /// <summary>
        /// True makes the base list drawer place entries horizontally.
        /// </summary>
        protected override bool ShouldDrawHorizontally()
        {
            return true;
        }
    }
}
