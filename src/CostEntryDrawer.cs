/*
 * Draws the nested Cost.CostEntry type in the level editor through the shared class drawer.
 */
using System;
using SongsOfConquest.Common.Economy;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class CostEntryDrawer : AbstractCustomClassDrawer
    {
        public CostEntryDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(Cost.CostEntry), fieldFactory)
        { }

        /// <summary>
        /// Matches only the nested CostEntry type, not Cost itself.
        /// </summary>
        public override bool CanInstantiateFor(Type type)
        {
            return type == typeof(Cost.CostEntry);
        }
    }
}
