/*
 * Draws a GameOverTriggerData in the level editor as its visible fields, using the shared class
 * drawer.
 */
using System;
using SongsOfConquest.Common.Entities.Adventure;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class GameOverTriggerDataDrawer : AbstractCustomClassDrawer
    {
        public GameOverTriggerDataDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(GameOverTriggerData), fieldFactory)
        { }

        /// <summary>
        /// Exact type match only; null and subclasses yield false.
        /// </summary>
        public override bool CanInstantiateFor(Type type)
        {
            return type == typeof(GameOverTriggerData);
        }
    }
}
