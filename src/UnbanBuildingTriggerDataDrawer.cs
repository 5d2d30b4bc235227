/*
 * Custom class drawer for UnbanBuildingTriggerData fields. It is found by reflection at install
 * time and matches only that exact type, not subclasses.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Entities.Adventure;
    using UnityEngine.Scripting;

    [Preserve]
    public class UnbanBuildingTriggerDataDrawer : AbstractCustomClassDrawer
    {
        public UnbanBuildingTriggerDataDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(UnbanBuildingTriggerData), fieldFactory)
        {
        }

        public override bool CanInstantiateFor(Type type)
        {
            return type == typeof(UnbanBuildingTriggerData);
        }
    }
}
