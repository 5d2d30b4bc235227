/*
 * Draws the fields of a Cost in the level editor through the shared class drawer.
 */
using System;
using SongsOfConquest.Common.Economy;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class CostDrawer : AbstractCustomClassDrawer
    {
        public CostDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(Cost), fieldFactory)
        { }

        /// <summary>
        /// Matches Cost exactly; null yields false.
        /// </summary>
        public override bool CanInstantiateFor(Type type)
        {
            return type == typeof(Cost);
        }
    }
}
