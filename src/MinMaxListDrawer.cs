/*
 * Registers the drawer for lists of MinMax, reusing GenericListDrawer with ShouldDrawHorizontally
 * returning true.
 */
using System.Collections.Generic;
using Fennelia.Utilities;
using UnityEngine.Scripting;
using SongsOfConquest.Client.Menu.Utils;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(List<MinMax>))]
    [Preserve]
    public class MinMaxListDrawer : GenericListDrawer
    {
        public MinMaxListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        {

        }

        protected override bool ShouldDrawHorizontally()
        {
            return true;
        }
    }
}
