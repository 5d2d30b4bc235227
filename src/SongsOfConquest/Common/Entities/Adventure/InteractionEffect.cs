/*
 * Outcome kinds: none, destroyed or passable, with None as the zero default.
 */
namespace SongsOfConquest.Common.Entities.Adventure
{
	public enum InteractionEffect
	{
		None,
		Destroyed,
		Passable,
	}
}
