/*
 * Lets the level editor edit a List<CameraFocusPointIdentifier> as a list view. Adding, removing
 * and moving entries are all allowed.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Entities.Adventure;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class CameraFocusPointIdentifierListDrawer : AbstractListDrawer
    {
        public CameraFocusPointIdentifierListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        { }

        public override bool CanInstantiateFor(Type type)
        {
            return type != null && type == typeof(List<CameraFocusPointIdentifier>);
        }

        /// <summary>
        /// Each row's value is drawn by whatever drawer the factory has for
        /// CameraFocusPointIdentifier.
        /// </summary>
        protected override IListDrawerHandler CreateDrawerHandler()
        {
            return new ListDrawerHandler<CameraFocusPointIdentifier>();
        }
    }
}
