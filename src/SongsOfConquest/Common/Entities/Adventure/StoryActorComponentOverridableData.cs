using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// An actor of the story: what it shows, whose it is and whether it is visible.
	/// </summary>
	[Serializable]
	public class StoryActorComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public string Name = string.Empty;
		[LevelEditor] public StoryActorType Type;
		[LevelEditor] public StartingTeamInfo Team = new StartingTeamInfo();
		[LevelEditor] public CommanderReference Wielder = CommanderReference.Random;
		[LevelEditor] public TroopReference Troop;
		[LevelEditor] public StoryActorPrisonerType PrisonerType;
		[LevelEditor] public ArtworkDirection ArtworkDirection;
		[LevelEditor] public bool IsVisible = true;
	}
}
