/*
 * Names the AI sensor consideration kinds; Value is the default.
 */
namespace SongsOfConquest.Common.Entities.Adventure
{
	public enum AISensorConsiderationType
	{
		Value,
		Threat,
		Objective,
	}
}
