/*
 * Editor drawer for TriggerData objects: the base class receives that type, and CanInstantiateFor
 * accepts no other.
 */
namespace  SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Entities.Adventure;

    [UnityEngine.Scripting.Preserve]
    public class TriggerDataDrawer : AbstractCustomClassDrawer {
        
        public TriggerDataDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(typeof(TriggerData), fieldFactory) { }

        /// <summary>
        /// Exact equality, so derived types don't match.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type == typeof(TriggerData);
    }
}
