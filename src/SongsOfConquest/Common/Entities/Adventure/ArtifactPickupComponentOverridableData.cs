/*
 * Level editor data naming the artifact that a pickup holds.
 */
using System;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Artifacts;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The artifact lying here.
	/// </summary>
	[Serializable]
	public class ArtifactPickupComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public ArtifactReference Reference;
	}
}
