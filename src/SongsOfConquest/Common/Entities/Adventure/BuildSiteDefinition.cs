using System;
using UnityEngine;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A build site of a town: its size and its tile relative to the town.
	/// </summary>
	[Serializable]
	public class BuildSiteDefinition
	{
		public BuildSiteSize Size = BuildSiteSize.Small;
		public Vector2Int LocalPosition;
	}
}
