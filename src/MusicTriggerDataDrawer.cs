/*
 * Editor drawer for MusicTriggerData objects: the base class receives that type, and
 * CanInstantiateFor accepts no other.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Entities.Adventure;

    [UnityEngine.Scripting.Preserve]
    public class MusicTriggerDataDrawer : AbstractCustomClassDrawer {

        public MusicTriggerDataDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(typeof(MusicTriggerData), fieldFactory) { }

        /// <summary>
        /// Exact equality, so derived types don't match and null gives false.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type == typeof(MusicTriggerData);
    }
}
