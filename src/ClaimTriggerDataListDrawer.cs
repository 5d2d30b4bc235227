/*
 * Lets the level editor edit a List<ClaimTriggerData>, so each element gets its own nested field
 * group.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Entities.Adventure;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class ClaimTriggerDataListDrawer : AbstractListDrawer
    {
        public ClaimTriggerDataListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        { }

        public override bool CanInstantiateFor(Type type)
        {
            return type != null && type == typeof(List<ClaimTriggerData>);
        }

        /// <summary>
        /// Rows are typed as ClaimTriggerData, which the factory resolves to the class drawer for
        /// that type.
        /// </summary>
        protected override IListDrawerHandler CreateDrawerHandler()
        {
            return new ListDrawerHandler<ClaimTriggerData>();
        }
    }
}
