using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Dialogue;
using UnityEngine;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The build site size an enum value of a building needs.
	/// </summary>
	[Serializable]
	public class BuildSiteSizeAttribute : Attribute
	{
		public BuildSiteSize size;

		public BuildSiteSizeAttribute(BuildSiteSize size)
		{
			this.size = size;
		}
	}
}
