/*
 * Handles List<BattleSurroundingReference> fields with the shared GenericListDrawer, passing the
 * field factory to the base constructor and returning true from ShouldDrawHorizontally.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Artifacts;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Spells;
using SongsOfConquest.Common.Tactics;
using Zenject;
using UnityEngine;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [Preserve]
    [FieldDrawer(typeof(List<BattleSurroundingReference>))]
    public class BattleSurroundingListDrawer : GenericListDrawer
    {
        public BattleSurroundingListDrawer( ILevelEditorFieldFactory fieldFactory ) : base( fieldFactory )
        {

        }

        protected override bool ShouldDrawHorizontally()
        {
            return true;
        }
    }
}
