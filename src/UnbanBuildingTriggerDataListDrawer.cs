/*
 * List drawer for List<UnbanBuildingTriggerData> fields. It accepts only that exact list type and
 * gives each request a new handler typed to the element.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using System.Collections.Generic;
    using SongsOfConquest.Common.Entities.Adventure;
    using UnityEngine.Scripting;

    [Preserve]
    public class UnbanBuildingTriggerDataListDrawer : AbstractListDrawer
    {
        public UnbanBuildingTriggerDataListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        {
        }

        public override bool CanInstantiateFor(Type type)
        {
            return type != null && type == typeof(List<UnbanBuildingTriggerData>);
        }

        protected override IListDrawerHandler CreateDrawerHandler()
        {
            // A fresh handler is returned on every call.
            return new ListDrawerHandler<UnbanBuildingTriggerData>();
        }
    }
}
