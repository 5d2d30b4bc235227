/*
 * Editor drawer for KillTeamTriggerData objects: the base class receives that type, and
 * CanInstantiateFor accepts no other.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Entities.Adventure;

    [UnityEngine.Scripting.Preserve]
    public class KillTeamTriggerDataDrawer : AbstractCustomClassDrawer {
        
        public KillTeamTriggerDataDrawer(ILevelEditorFieldFactory fieldFactory) 
            : base(typeof(KillTeamTriggerData), fieldFactory) { }

        /// <summary>
        /// Exact equality, so derived types don't match and null gives false.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type == typeof(KillTeamTriggerData);
    }
}
