using System;
using System.Collections.Generic;

namespace SongsOfConquest.Common.Economy
{
	/// <summary>
	/// The resources a team holds.
	/// </summary>
	[Serializable]
	public class TeamResourcesState
	{
		public List<Resource> Resources = new List<Resource>();

		public Resource Gold => GetResource(ResourceType.Gold);
		public Resource Wood => GetResource(ResourceType.Wood);
		public Resource Stone => GetResource(ResourceType.Stone);
		public Resource Glimmerweave => GetResource(ResourceType.Glimmerweave);
		public Resource AncientAmber => GetResource(ResourceType.AncientAmber);
		public Resource CelestialOre => GetResource(ResourceType.CelestialOre);

		/// <summary>
		/// The held amount of one resource; a resource not held yet is added with amount 0.
		/// </summary>
		public Resource GetResource(ResourceType type)
		{
			Resource resource = Resources.Find(x => x.Type == type);
			if (resource == null)
			{
				resource = new Resource(type, 0);
				Resources.Add(resource);
			}

			return resource;
		}
	}
}
