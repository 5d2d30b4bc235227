/*
 * Registers the drawer for lists of MapEntityMultiplier, reusing GenericListDrawer with
 * ShouldDrawHorizontally returning true.
 */
using System.Collections.Generic;
using UnityEngine.Scripting;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Common.Entities;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(List<MapEntityMultiplier>))]
    [Preserve]
    public class MapEntityMultiplierListDrawer : GenericListDrawer
    {
        public MapEntityMultiplierListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        {

        }

        protected override bool ShouldDrawHorizontally()
        {
            return true;
        }
    }
}
