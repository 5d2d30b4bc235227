/*
 * Names the trigger states; Disabled comes first and is the default.
 */
namespace SongsOfConquest.Common.Entities.Adventure
{
	public enum CommanderTriggerState
	{
		Disabled,
		Enabled,
		Active,
		TriggerActive,
	}
}
