/*
 * Editor drawer for List<AdventureMapMetadata.LoseCondition> fields, pairing an exact list-type
 * check with a handler typed for the nested element type.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using System.Collections.Generic;
    using SongsOfConquest.Common.Map.MapFormat;

    [UnityEngine.Scripting.Preserve]
    public class LoseConditionListDrawer  : AbstractListDrawer
    {
        public LoseConditionListDrawer(ILevelEditorFieldFactory fieldFactory) 
            : base(fieldFactory) { }
        
        /// <summary>
        /// Only the exact closed List type matches; subclasses, arrays and null return false.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type != null && type == typeof(List<AdventureMapMetadata.LoseCondition>);

        /// <summary>
        /// A new handler is built on each call.
        /// </summary>
        protected override IListDrawerHandler CreateDrawerHandler() => 
            new ListDrawerHandler<AdventureMapMetadata.LoseCondition>();
    }
}
