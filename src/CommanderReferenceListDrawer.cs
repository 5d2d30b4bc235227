/*
 * Registers a list drawer for List<CommanderReference> that keeps everything from
 * GenericListDrawer except the layout direction.
 */
using System.Collections.Generic;
using SongsOfConquest.Common;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(List<CommanderReference>))]
    [Preserve]
    public class CommanderReferenceListDrawer : GenericListDrawer
    {
        public CommanderReferenceListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        {
        }

        /// <summary>
        /// Returning true makes the base list drawer lay the entries out horizontally.
        /// </summary>
        protected override bool ShouldDrawHorizontally()
        {
            return true;
        }
    }
}
