/*
 * Editor drawer for RuntimePenaltyData objects: the base class receives that type, and
 * CanInstantiateFor accepts no other.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Penalties;

    [UnityEngine.Scripting.Preserve]
    public class RuntimePenaltyDataDrawer : AbstractCustomClassDrawer {

        public RuntimePenaltyDataDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(typeof(RuntimePenaltyData), fieldFactory) { }

        /// <summary>
        /// Exact equality, so derived types don't match.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type == typeof(RuntimePenaltyData);
    }
}
