using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Dialogue;
using UnityEngine;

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
