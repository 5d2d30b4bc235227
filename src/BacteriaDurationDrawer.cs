/*
 * Draws the fields of a BacteriaDuration in the level editor through the shared reflection-based
 * class drawer.
 */
using System;
using SongsOfConquest.Common.Bacterias;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class BacteriaDurationDrawer : AbstractCustomClassDrawer
    {
        public BacteriaDurationDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(BacteriaDuration), fieldFactory)
        {}

        /// <summary>
        /// Exact type match only; null yields false.
        /// </summary>
        public override bool CanInstantiateFor(Type type)
        {
            return type == typeof(BacteriaDuration);
        }
    }
}
