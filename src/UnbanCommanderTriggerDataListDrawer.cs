/*
 * List drawer for List<UnbanCommanderTriggerData> fields. It accepts only that exact list type and
 * gives each request a new handler typed to the element.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using System.Collections.Generic;
    using SongsOfConquest.Common.Entities.Adventure;
    using UnityEngine.Scripting;

    [Preserve]
    public class UnbanCommanderTriggerDataListDrawer : AbstractListDrawer
    {
        public UnbanCommanderTriggerDataListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        {
        }

        public override bool CanInstantiateFor(Type type)
        {
            return type != null && type == typeof(List<UnbanCommanderTriggerData>);
        }

        protected override IListDrawerHandler CreateDrawerHandler()
        {
            // A fresh handler is returned on every call.
            return new ListDrawerHandler<UnbanCommanderTriggerData>();
        }
    }
}
