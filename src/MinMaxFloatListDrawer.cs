/*
 * Registers the drawer for lists of MinMaxFloat, reusing GenericListDrawer with
 * ShouldDrawHorizontally returning true.
 */
using System.Collections.Generic;
using Fennelia.Utilities;
using UnityEngine.Scripting;
using SongsOfConquest.Client.Menu.Utils;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(List<MinMaxFloat>))]
    [Preserve]
    public class MinMaxFloatListDrawer : GenericListDrawer
    {
        public MinMaxFloatListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        {

        }

        protected override bool ShouldDrawHorizontally()
        {
            return true;
        }
    }
}
