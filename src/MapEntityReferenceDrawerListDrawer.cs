/*
 * Registers the drawer for lists of MapEntityReference, built on GenericListDrawer with
 * ShouldDrawHorizontally returning true.
 */
using System.Collections.Generic;
using SongsOfConquest.Common.Map;
using UnityEngine.Scripting;
using SongsOfConquest.Client.Menu.Utils;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(List<MapEntityReference>))]
    [Preserve]
    public class MapEntityReferenceDrawerListDrawer : GenericListDrawer
    {
        public MapEntityReferenceDrawerListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        {

        }

        protected override bool ShouldDrawHorizontally()
        {
            return true;
        }
    }
}
