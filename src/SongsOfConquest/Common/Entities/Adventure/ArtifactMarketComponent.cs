using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A market selling artifacts.
	/// </summary>
	[Serializable]
	public class ArtifactMarketComponent : AbstractMapEntityComponentBlueprint
	{
	}
}
