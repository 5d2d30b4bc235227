/*
 * Editor drawer for RemoveCommanderTriggerData objects: the base class receives that type, and
 * CanInstantiateFor accepts no other.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Entities.Adventure;

    [UnityEngine.Scripting.Preserve]
    public class RemoveCommanderTriggerDataDrawer  : AbstractCustomClassDrawer
    {
        public RemoveCommanderTriggerDataDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(typeof(RemoveCommanderTriggerData), fieldFactory) { }

        /// <summary>
        /// Exact equality, so derived types don't match and null gives false.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type == typeof(RemoveCommanderTriggerData);
    }
}
