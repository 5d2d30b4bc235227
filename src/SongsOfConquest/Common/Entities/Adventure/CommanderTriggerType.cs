/*
 * Names the trigger kinds; InsideArea comes first and is the default.
 */
namespace SongsOfConquest.Common.Entities.Adventure
{
	public enum CommanderTriggerType
	{
		InsideArea,
		PreBattle,
		PostBattle,
		OnDefeat,
		OnClaim,
	}
}
