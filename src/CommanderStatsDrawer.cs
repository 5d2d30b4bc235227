/*
 * Shows the fields of a CommanderStats value in the level editor, using the shared
 * reflection-based drawer.
 */
using System;
using SongsOfConquest.Common.Gamestate.Commander;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class CommanderStatsDrawer : AbstractCustomClassDrawer
    {
        public CommanderStatsDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(CommanderStats), fieldFactory)
        { }

        /// <summary>
        /// Claims only the exact CommanderStats type, and false for null.
        /// </summary>
        public override bool CanInstantiateFor(Type type)
        {
            return type != null && type == typeof(CommanderStats);
        }
    }
}
