/*
 * Holds one trigger action's settings. Every kind's settings object is created in its field
 * initializer, so a new instance has no null field and any kind can be filled in without a null
 * check. Serializable lets serializers that require that attribute, such as Unity's, store it
 * field by field.
 */
using System;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Rewards;
using SongsOfConquest.Common.Penalties;

namespace SongsOfConquest
{
	/// <summary>
	/// One action of a trigger; the fields of its kind are used.
	/// </summary>
	[Serializable]
	public class TriggerData
	{
		public TriggerType Type;
		public MessageData MessageData = new MessageData();
		public DialogueDefinition DialogueDefinition = new DialogueDefinition();
		public RuntimeReward Reward = new RuntimeReward();
		public RuntimePenalty Penalty = new RuntimePenalty();
		public CommanderToUnbanData CommanderToUnban = new CommanderToUnbanData();
		public BuildingToUnbanData BuildingToUnban = new BuildingToUnbanData();
		public string TriggerToRemove = string.Empty;
		public StoryActorTriggerData StoryActor = new StoryActorTriggerData();
		public StoryObjectiveData StoryObjective = new StoryObjectiveData();
		public LandscaperTriggerData Landscaper = new LandscaperTriggerData();
		public MusicTriggerData Music = new MusicTriggerData();
		public KillTeamTriggerData KillTeam = new KillTeamTriggerData();
	}
}
