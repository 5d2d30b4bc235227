using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The buildings standing on the town's build sites at the start.
	/// </summary>
	[Serializable]
	public class HasBuildSitesComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public List<BuildSiteReference> InitialBuildingReferences = new List<BuildSiteReference>();
		public List<BuildSiteDefinition> SiteDefinitions = new List<BuildSiteDefinition>();
	}
}
