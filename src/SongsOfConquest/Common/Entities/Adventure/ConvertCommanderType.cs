/*
 * Enumerates commanders, troops and structures as alternatives, with Commanders as the zero
 * default.
 */
namespace SongsOfConquest.Common.Entities.Adventure
{
	public enum ConvertCommanderType
	{
		Commanders,
		Troops,
		Structures,
	}
}
