using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// An actor of the story.
	/// </summary>
	[Serializable]
	public class StoryActorComponent : AbstractMapEntityComponentBlueprint<StoryActorComponentOverridableData>
	{
	}
}
