/*
 * Draws lists of HostileReference with the generic list drawer, placing each element in a
 * horizontal row; all other list behavior is inherited.
 */
using System.Collections.Generic;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(List<Common.Entities.Adventure.HostileReference>))]
    [Preserve]
    public class HostileReferenceListDrawer : GenericListDrawer
    {
        public HostileReferenceListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        {
        }
        
        protected override bool ShouldDrawHorizontally()
        {
            return true;
        }
    }
}
