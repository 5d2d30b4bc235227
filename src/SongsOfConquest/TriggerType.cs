/*
 * Trigger action kinds held by TriggerData.Type; Message is zero, so a new TriggerData starts as
 * Message.
 */
namespace SongsOfConquest
{
	public enum TriggerType
	{
		Message,
		ShowPlayerDialogue,
		GiveReward,
		GivePenalty,
		UnbanCommander,
		UnbanBuilding,
		RemoveTrigger,
		SetStoryActorVisibility,
		AddStoryObjective,
		GameOver,
		ShowLandscaperPopup,
		ConfigureMusic,
		AutoSave,
		KillTeam,
		SpawnCommander,
		ConvertCommander,
	}
}
