/*
 * Lets the level editor edit a List<BuildingReference>, with one field drawn per element in a list
 * view.
 */
using System;
using System.Collections.Generic;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class BuildingReferenceListDrawer : AbstractListDrawer
    {
        public BuildingReferenceListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory) 
        { }

        public override bool CanInstantiateFor(Type type)
        {
            return type != null && type == typeof(List<BuildingReference>);
        }

        /// <summary>
        /// Each element is built by the field factory as a BuildingReference.
        /// </summary>
        protected override IListDrawerHandler CreateDrawerHandler()
        {
            return new ListDrawerHandler<BuildingReference>();
        }
    }
}
