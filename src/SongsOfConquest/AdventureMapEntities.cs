using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Client.Settings;

namespace SongsOfConquest
{
	public enum AdventureMapEntities
	{
		None = 0,
		Castle = 54,
		Town = 101,
		GoldPile = 69,
		ArtifactPickup = 218,
		RandomArtifactMinor = 221,
		RandomArtifactMajor = 222,
		DynamicWall = 300,
		ExperienceSettlementForest1 = 120,
		ExperienceSettlementForest2 = 121,
		ExperienceSettlementForest3 = 122,
		ExperienceSettlementForest4 = 123,
		ExperienceSettlementDesert1 = 124,
		ExperienceSettlementDesert2 = 125,
		ExperienceSettlementDesert3 = 126,
		ExperienceSettlementDesert4 = 127,
		GoldMine = 140,
		WoodMill = 141,
		HostileCamp = 150,
		RandomHostile = 151,
		CommanderSpawnpoint = 160,
		AreaTrigger = 170,
		Teleporter = 180,
		Landscaper = 190,
		StoryActor = 200,
		ArleonMarketplace = 400,
		ArleonBarracks = 401,
		ArleonArcaneTower = 402,
		LothGraveyard = 410,
		LothCrypt = 411,
		LothDarkSpire = 412,
		BaryaWorkshop = 420,
		BaryaForge = 421,
		RanaHatchery = 430,
		RanaShrine = 431,
	}
}
