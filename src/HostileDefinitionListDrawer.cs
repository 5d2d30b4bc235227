/*
 * Lets the level editor edit a List<HostileDefinition> as a list view, with one field drawn per
 * element.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Entities.Adventure;

namespace SongsOfConquest.LevelEditor
{
	[UnityEngine.Scripting.Preserve]
	public class HostileDefinitionListDrawer : AbstractListDrawer
	{
		public HostileDefinitionListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
		{ }

		public override bool CanInstantiateFor(Type type)
		{
			return type != null && type == typeof(List<HostileDefinition>);
		}

		/// <summary>
		/// Each element is built by the field factory as a HostileDefinition.
		/// </summary>
		protected override IListDrawerHandler CreateDrawerHandler()
		{
			return new ListDrawerHandler<HostileDefinition>();
		}
	}
}
