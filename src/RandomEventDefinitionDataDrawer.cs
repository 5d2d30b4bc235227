/*
 * Editor drawer for RandomEventDefinitionData objects: the base class receives that type, and
 * CanInstantiateFor accepts no other.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Adventure;

    [UnityEngine.Scripting.Preserve]
    public class RandomEventDefinitionDataDrawer  : AbstractCustomClassDrawer
    {
        public RandomEventDefinitionDataDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(typeof(RandomEventDefinitionData), fieldFactory) { }

        /// <summary>
        /// Null is checked first and gives false; otherwise only the exact type matches, not
        /// derived types.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type != null && type == typeof(RandomEventDefinitionData);
    }
}
