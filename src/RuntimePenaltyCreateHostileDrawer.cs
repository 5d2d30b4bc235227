/*
 * Editor drawer for RuntimePenaltyCreateHostile objects: the base class receives that type, and
 * CanInstantiateFor accepts no other.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Penalties;

    [UnityEngine.Scripting.Preserve]
    public class RuntimePenaltyCreateHostileDrawer  : AbstractCustomClassDrawer
    {
        public RuntimePenaltyCreateHostileDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(typeof(RuntimePenaltyCreateHostile), fieldFactory) { }

        /// <summary>
        /// Exact equality, so derived types don't match and null gives false.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type == typeof(RuntimePenaltyCreateHostile);
    }
}
