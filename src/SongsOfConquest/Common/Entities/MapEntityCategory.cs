using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.Common.Entities
{
	public enum MapEntityCategory
	{
		None,
		Adventure,
		AdventureMapInteraction,
		ArchitectureComponentMember,
		ArchitectureSettlementMember,
		Artifact,
		AuraableComponentMember,
		AurasRadius,
		BuildSite,
		Building,
		Castle,
		Dwelling,
		Effects,
		Experience,
		GenericButtons,
		HiddenGroupMember,
		Hostiles,
		HostilesGroupMember,
		HostilesGuardComponentMember,
		Item,
		LandmarkButtons,
		MapEntityButtons,
		Pickup,
		Pickups,
		ResourceGenerator,
		ResourceGeneratorComponentMember,
		Settlement,
		SettlementComponentMember,
		SpecialObjects,
		StructureMember,
		Terrain,
		Town,
		Towns,
		Upgrade,
		Battle,
	}
}
