/*
 * Draws a list of spawn point bacteria definitions with the generic list drawer and asks for
 * entries that are not laid out horizontally.
 */
namespace SongsOfConquest.LevelEditor
{
    using System.Collections.Generic;
    using SongsOfConquest.Common.Bacterias;
    using SongsOfConquest.Common.Entities.Adventure;
    using UnityEngine.Scripting;

    [FieldDrawer(typeof(List<SpawnPointBacteriaDef>))]
    [Preserve]
    public class SpawnPointBacteriaDefListDrawer : GenericListDrawer
    {
        public SpawnPointBacteriaDefListDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(fieldFactory)
        {
        }

        /// <summary>
        /// Returning false tells the base list drawer not to use its horizontal arrangement for
        /// these entries.
        /// </summary>
        protected override bool ShouldDrawHorizontally()
        {
            return false;
        }
    }
}
