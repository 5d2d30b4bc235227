using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Reshapes the land around it when triggered.
	/// </summary>
	[Serializable]
	public class LandscaperComponent : AbstractMapEntityComponentBlueprint<LandscaperComponentOverridableData>
	{
	}
}
