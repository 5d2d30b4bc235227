/*
 * Draws a List<ResearchWrapper> field with GenericListDrawer, overriding only the layout so it is
 * drawn horizontally.
 */
using System.Collections.Generic;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
	[FieldDrawer(typeof(List<ResearchWrapper>))]
	[Preserve]
	public class ResearchTypesListDrawer : GenericListDrawer
	{
		public ResearchTypesListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
		{
		}

		protected override bool ShouldDrawHorizontally()
		{
			return true;
		}
	}
}
