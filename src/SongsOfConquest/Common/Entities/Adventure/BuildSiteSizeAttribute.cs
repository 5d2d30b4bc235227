using System;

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
