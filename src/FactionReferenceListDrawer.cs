/*
 * Lets the level editor edit a List<FactionReference> as a list view with one field per element.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Gamestate;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class FactionReferenceListDrawer : AbstractListDrawer
    {
        public FactionReferenceListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        { }

        public override bool CanInstantiateFor(Type type)
        {
            return type != null && type == typeof(List<FactionReference>);
        }

        /// <summary>
        /// Each element is built by the field factory as a FactionReference.
        /// </summary>
        protected override IListDrawerHandler CreateDrawerHandler()
        {
            return new ListDrawerHandler<FactionReference>();
        }
    }
}
