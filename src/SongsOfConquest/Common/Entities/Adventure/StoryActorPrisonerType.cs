/*
 * What a prisoner holds: nothing, a commander or a troop; None is the default.
 */
namespace SongsOfConquest.Common.Entities.Adventure
{
	public enum StoryActorPrisonerType
	{
		None,
		Commander,
		Troop,
	}
}
