/*
 * List drawer for List<TroopDwellingTroopSetting> fields. It accepts only that exact list type,
 * not subclasses or other collections, and hands out handlers typed to the element.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using System.Collections.Generic;
    using SongsOfConquest.Common.Entities.Adventure;
    using UnityEngine.Scripting;

    [Preserve]
    public class TroopDwellingTroopSettingListDrawer : AbstractListDrawer
    {
        public TroopDwellingTroopSettingListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        {
        }

        public override bool CanInstantiateFor(Type type)
        {
            return type != null && type == typeof(List<TroopDwellingComponent.TroopDwellingTroopSetting>);
        }

        protected override IListDrawerHandler CreateDrawerHandler()
        {
            // Each call returns a new handler, so list fields do not share handler instances.
            return new ListDrawerHandler<TroopDwellingComponent.TroopDwellingTroopSetting>();
        }
    }
}
