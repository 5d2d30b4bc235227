/*
 * Marks a class or struct, possibly several times, with the type whose editor tooltips it draws.
 */
using System;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
	[Preserve]
	public class EditorTooltipDrawerAttribute : Attribute
	{
		public Type TypeToDraw;

		public EditorTooltipDrawerAttribute(Type typeToDraw)
		{
			TypeToDraw = typeToDraw;
		}
	}
}
