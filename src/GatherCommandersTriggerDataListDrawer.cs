/*
 * Lets the level editor edit a List<GatherCommandersTriggerData>. Edits to a row are written back
 * into the list at that row's index.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Entities.Adventure;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class GatherCommandersTriggerDataListDrawer : AbstractListDrawer
    {
        public GatherCommandersTriggerDataListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        { }

        public override bool CanInstantiateFor(Type type)
        {
            return type != null && type == typeof(List<GatherCommandersTriggerData>);
        }

        /// <summary>
        /// Rows are typed as GatherCommandersTriggerData and drawn by the matching class drawer.
        /// </summary>
        protected override IListDrawerHandler CreateDrawerHandler()
        {
            return new ListDrawerHandler<GatherCommandersTriggerData>();
        }
    }
}
