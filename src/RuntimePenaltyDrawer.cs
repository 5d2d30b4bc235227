/*
 * Editor drawer for RuntimePenalty objects: the base class receives that type, and
 * CanInstantiateFor accepts no other.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Penalties;

    [UnityEngine.Scripting.Preserve]
    public class RuntimePenaltyDrawer : AbstractCustomClassDrawer {

        public RuntimePenaltyDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(typeof(RuntimePenalty), fieldFactory) { }

        /// <summary>
        /// Exact equality, so derived types don't match.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type == typeof(RuntimePenalty);
    }
}
