/*
 * Editor drawer for TroopDwellingTroopSetting, a type nested in TroopDwellingComponent that the
 * using static directive lets the code name unqualified; only that exact type is accepted.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Entities.Adventure;
    using static SongsOfConquest.Common.Entities.Adventure.TroopDwellingComponent;

    [UnityEngine.Scripting.Preserve]
    public class TroopDwellingTroopSettingDrawer  : AbstractCustomClassDrawer
    {
        public TroopDwellingTroopSettingDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(typeof(TroopDwellingTroopSetting), fieldFactory) { }

        public override bool CanInstantiateFor(Type type) => 
            type == typeof(TroopDwellingTroopSetting);
    }
}
