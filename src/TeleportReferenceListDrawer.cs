/*
 * Registers the list drawer for List<TeleportReference> fields, reusing GenericListDrawer with its
 * entries laid out side by side.
 */
using System.Collections.Generic;
using SongsOfConquest.Common.Entities.Adventure;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(List<TeleportReference>))]
    [Preserve]
    public class TeleportReferenceListDrawer : GenericListDrawer
    {
        public TeleportReferenceListDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(fieldFactory)
        {
        }

        /// <summary>
        /// Returning true asks the base list drawer to lay entries out horizontally.
        /// </summary>
        protected override bool ShouldDrawHorizontally()
        {
            return true;
        }
    }
}
