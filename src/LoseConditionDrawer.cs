/*
 * Editor drawer for the nested AdventureMapMetadata.LoseCondition type: the base class receives
 * that type, and CanInstantiateFor accepts no other.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Map.MapFormat;

    [UnityEngine.Scripting.Preserve]
    public class LoseConditionDrawer : AbstractCustomClassDrawer {

        public LoseConditionDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(typeof(AdventureMapMetadata.LoseCondition), fieldFactory) { }

        /// <summary>
        /// Exact equality, so derived types don't match and null gives false.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type == typeof(AdventureMapMetadata.LoseCondition);
    }
}
