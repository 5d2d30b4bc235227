/*
 * Draws a GatherCommandersTriggerData in the level editor as its visible fields, using the shared
 * reflection-based class drawer.
 */
using System;
using SongsOfConquest.Common.Entities.Adventure;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class GatherCommandersTriggerDataDrawer : AbstractCustomClassDrawer
    {
        public GatherCommandersTriggerDataDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(GatherCommandersTriggerData), fieldFactory) 
        { }

        /// <summary>
        /// Exact type match only; null and subclasses yield false.
        /// </summary>
        public override bool CanInstantiateFor(Type type)
        {
            return type == typeof(GatherCommandersTriggerData);
        }
    }
}
