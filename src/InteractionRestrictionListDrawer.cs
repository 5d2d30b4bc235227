/*
 * Editor drawer for List<InteractionRestriction> fields, pairing an exact list-type check with a
 * handler typed for that element.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using System.Collections.Generic;
    using SongsOfConquest.Common.Entities.Adventure;

    [UnityEngine.Scripting.Preserve]
    public class InteractionRestrictionListDrawer  : AbstractListDrawer
    {
        public InteractionRestrictionListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory) { }
        
        /// <summary>
        /// Only the exact closed List type matches; subclasses, arrays and null return false.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type != null && type == typeof(List<InteractionRestriction>);

        /// <summary>
        /// A new handler is built on each call.
        /// </summary>
        protected override IListDrawerHandler CreateDrawerHandler() => 
            new ListDrawerHandler<InteractionRestriction>();
    }
}
