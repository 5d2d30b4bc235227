/*
 * Draws lists of IsBrokenReference with the generic list drawer, keeping its add, remove and move
 * rules and changing only the layout of each entry.
 */
using System.Collections.Generic;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using UnityEngine.Scripting;
using Object = UnityEngine.Object;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(List<IsBrokenReference>))]
    [Preserve]
    public class IsBrokenReferenceListDrawer : GenericListDrawer
    {
        public IsBrokenReferenceListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        {
        }
        
        /// <summary>
        /// Each entry's content goes into its own horizontal layout instead of directly into the
        /// list entry.
        /// </summary>
        protected override bool ShouldDrawHorizontally()
        {
            return true;
        }
    }
}
