/*
 * Draws the fields of an AtmosphereCondition in the level editor through the shared
 * reflection-based class drawer.
 */
using System;
using Fennelia.AtmosphereNS;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class AtmosphereConditionDrawer : AbstractCustomClassDrawer
    {
        public AtmosphereConditionDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(AtmosphereCondition), fieldFactory)
        { }

        /// <summary>
        /// Exact type match only; null yields false.
        /// </summary>
        public override bool CanInstantiateFor(Type type)
        {
            return type == typeof(AtmosphereCondition);
        }
    }
}
