/*
 * Lets the level editor edit a List<CommanderStats> as an editable list view with one row per
 * element.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Gamestate.Commander;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class CommanderStatsListDrawer : AbstractListDrawer
    {
        public CommanderStatsListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        { }

        public override bool CanInstantiateFor(Type type)
        {
            return type != null && type == typeof(List<CommanderStats>);
        }

        /// <summary>
        /// Each row is built as CommanderStats, so the factory draws it through the drawer for that
        /// type.
        /// </summary>
        protected override IListDrawerHandler CreateDrawerHandler()
        {
            return new ListDrawerHandler<CommanderStats>();
        }
    }
}
