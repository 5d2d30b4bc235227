/*
 * Draws a List<RandomTroopReference> field with GenericListDrawer, changing only the layout so the
 * list is drawn horizontally.
 */
using SongsOfConquest.Common;
using System.Collections.Generic;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
	[FieldDrawer(typeof(List<RandomTroopReference>))]
	[Preserve]
	public class RandomTroopReferenceListDrawer : GenericListDrawer
	{
		public RandomTroopReferenceListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
		{
		}

		protected override bool ShouldDrawHorizontally()
		{
			return true;
		}
	}
}
