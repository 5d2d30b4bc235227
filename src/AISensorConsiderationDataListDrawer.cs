/*
 * Lets the level editor edit a List<AISensorConsiderationData>. The work for each entry goes to a
 * typed ListDrawerHandler.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Entities.Adventure;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class AISensorConsiderationDataListDrawer : AbstractListDrawer
    {
        public AISensorConsiderationDataListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        { }

        /// <summary>
        /// Only this exact generic list type matches. Arrays and other collections of the same
        /// element are not claimed.
        /// </summary>
        public override bool CanInstantiateFor(Type type)
        {
            return type != null && type == typeof(List<AISensorConsiderationData>);
        }

        /// <summary>
        /// Each call builds a new handler, so no state carries over between drawn lists.
        /// </summary>
        protected override IListDrawerHandler CreateDrawerHandler()
        {
            return new ListDrawerHandler<AISensorConsiderationData>();
        }
    }
}
