/*
 * Draws a list of skill references with the generic list drawer and asks for a horizontal layout.
 */
namespace SongsOfConquest.LevelEditor
{
    using System.Collections.Generic;
    using SongsOfConquest.Common.Skills;
    using UnityEngine.Scripting;

    [FieldDrawer(typeof(List<SkillReference>))]
    [Preserve]
    public class SkillReferenceListDrawer : GenericListDrawer
    {
        protected SkillReferenceListDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(fieldFactory)
        {
        }

        /// <summary>
        /// The base list drawer reads this to choose a horizontal arrangement for the entries.
        /// </summary>
        protected override bool ShouldDrawHorizontally()
        {
            return true;
        }
    }
}
