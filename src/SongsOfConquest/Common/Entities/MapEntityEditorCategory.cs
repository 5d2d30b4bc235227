using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.Common.Entities
{
	public enum MapEntityEditorCategory
	{
		Invalid,
		Camps,
		Players,
		Units,
		Heroes,
		Buildings,
		Resources,
		ExperienceDrops,
		PowerupDrops,
		QuestMarkers,
		Artifacts,
		Pickups,
		Experience,
		Dwellings,
		Hostiles,
		Merchants,
		Objectives,
		PermanentBuffs,
		TemporaryBuffs,
		ResourceGenerators,
		Teleportation,
		Vision,
		Utilities,
		MagicBarrier,
		Player,
		Props,
		InteractableProps,
		InteractableAdventure,
		Dungeons,
		DungeonsAdventure,
		DevelopmentOnly,
		Connection,
		Developer,
		Deprecated,
		Hidden,
		InternalProps,
		Missing,
		NotVisibleInEditor,
	}
}
