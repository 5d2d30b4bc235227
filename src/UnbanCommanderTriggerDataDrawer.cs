/*
 * Custom class drawer for UnbanCommanderTriggerData fields. It is found by reflection at install
 * time and matches only that exact type, not subclasses.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Entities.Adventure;
    using UnityEngine.Scripting;

    [Preserve]
    public class UnbanCommanderTriggerDataDrawer : AbstractCustomClassDrawer
    {
        public UnbanCommanderTriggerDataDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(UnbanCommanderTriggerData), fieldFactory)
        {
        }

        public override bool CanInstantiateFor(Type type)
        {
            return type == typeof(UnbanCommanderTriggerData);
        }
    }
}
