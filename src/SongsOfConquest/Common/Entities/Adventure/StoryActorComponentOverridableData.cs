using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Artifacts;
using SongsOfConquest.Common.Rewards;
using SongsOfConquest.Common.Penalties;
using SongsOfConquest.Common.Bacterias;
using SongsOfConquest.Common.Gamestate;
using UnityEngine;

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
