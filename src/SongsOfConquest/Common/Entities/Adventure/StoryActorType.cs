/*
 * Four kinds of story actor, with Commander as the zero default.
 */
namespace SongsOfConquest.Common.Entities.Adventure
{
	public enum StoryActorType
	{
		Commander,
		Troop,
		Artifact,
		Prisoner,
	}
}
