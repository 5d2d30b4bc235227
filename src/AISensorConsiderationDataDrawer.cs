/*
 * Draws an AISensorConsiderationData value in the level editor. It reuses the reflection-based
 * field layout of AbstractCustomClassDrawer.
 */
using System;
using SongsOfConquest.Common.Entities.Adventure;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class AISensorConsiderationDataDrawer : AbstractCustomClassDrawer
    {
        public AISensorConsiderationDataDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(AISensorConsiderationData), fieldFactory)
        { }

        /// <summary>
        /// Matches only this exact type, so subclasses and null get false.
        /// </summary>
        public override bool CanInstantiateFor(Type type)
        {
            return type == typeof(AISensorConsiderationData);
        }
    }
}
