/*
 * Holds the level editor's tooltip drawers, each tied by its EditorTooltipDrawer attribute to one
 * component type and picked by LevelEditorTooltipUtility when an entity's blueprint has that
 * component. Most drawers follow the same path: cast the component blueprint, create its
 * overridable data, let the entity's format populate that data through ObjectSerializer, then add
 * localized lines, often marked with <hl>, to details.Texts and pass the data to
 * AddDataFromReflection. A class with an empty body still claims its component type, so that type
 * does not fall back to the generic drawer. [Preserve] stops Unity's code stripping from removing
 * classes that are only reached by reflection.
 */
using System;
using Bitwave.Localization;
using Fennelia.GameConfig;
using SongsOfConquest.Common.Adventure;
using SongsOfConquest.Common.Adventure.Conditions;
using SongsOfConquest.Common.Artifacts;
using SongsOfConquest.Common.Bacterias;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Entities.Adventure.Triggers;
using SongsOfConquest.Common.Entities.HexMap;
using SongsOfConquest.Common.Garrisons;
using SongsOfConquest.Common.Grid;
using SongsOfConquest.Common.HexMap;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Pois;
using SongsOfConquest.Common.Spells;
using SongsOfConquest.Common.Units;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Scripting;
using Zenject;
using Object = System.Object;

#nullable enable

namespace SongsOfConquest.LevelEditor
{
	[EditorTooltipDrawer(typeof(AdventureAISensorComponent))]
	[Preserve]
	public class AdventureAISensorComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
	{
		public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity,
			IMapEntityComponentBlueprint component)
		{
			AdventureAISensorComponent aiSensorPoint = (AdventureAISensorComponent)component;
			var aiSensorData = aiSensorPoint.CreateOverridableData() as AISensorComponentOverridableData;
			// Population has to come after CreateOverridableData and before any read, so the
			// values printed below are the ones filled from the entity's format.
			entity.Format.PopulateOverridableData(ObjectSerializer, aiSensorData);

			// The Considerations header and its entries are added only when at least one
			// consideration exists. There is one translated enum name per entry.
			if (aiSensorData.Considerations.Count > 0)
			{
				details.Texts.Add("\n" + LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/AdventureAISensorComponent/Considerations"));
				foreach (AISensorConsiderationData consideration in aiSensorData.Considerations)
				{
					// The translation is looked up by the enum value's name. A missing translated
					// name becomes an empty line instead of null.
					CachedEnumTranslation translatedType = EnumLocalizer.GetTranslation(typeof(AISensorConsiderationType), consideration.Type.ToString());
					details.Texts.Add(translatedType.name ?? String.Empty);
				}
			}
			// Considerations, already written above, is the name passed in the trailing array.
			AddDataFromReflection(details, aiSensorData, true, String.Empty, new string[] {"Considerations"});
		}
	}
	
	[EditorTooltipDrawer(typeof(AgnosticTownComponent))]
	[Preserve]
	public class AgnosticTownComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
	{
		public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity,
			IMapEntityComponentBlueprint component)
		{
			AgnosticTownComponent townComponent = (AgnosticTownComponent)component;
			var townData = townComponent.CreateOverridableData() as AgnosticTownComponentOverridableData;
			entity.Format.PopulateOverridableData(ObjectSerializer, townData);
			// The building type is read from the component blueprint itself, while the triggers
			// below come from the populated data.
			CachedEnumTranslation translatedType = EnumLocalizer.GetTranslation(typeof(ConvertTownBuildingType), townComponent.BuildingType.ToString());
			details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/AgnosticTownComponent/Type",
				new { type = translatedType.name }));

			foreach (CommanderTriggerData triggerData in townData.Triggers)
			{
				// Only triggers in the TriggerActive state are listed. Each is headed by its raw
				// enum name, not a localized one, and its details come from AddTriggerData.
				if (triggerData.State == CommanderTriggerState.TriggerActive)
				{
					details.Texts.Add($"\n<hl>{triggerData.Type}</hl>");
					AddTriggerData(details, triggerData.TriggerIdentifier, triggerData.TriggerData);
				}
			}
		}
	}

	[EditorTooltipDrawer(typeof(AreaTriggerComponent))]
	[Preserve]
	public class AreaTriggerComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
	{
		public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity,
			IMapEntityComponentBlueprint component)
		{
			AreaTriggerComponent areaTriggerComponent = (AreaTriggerComponent)component;
			var areaTriggerData = areaTriggerComponent.CreateOverridableData() as AreaTriggerComponentOverridableData;
			entity.Format.PopulateOverridableData(ObjectSerializer, areaTriggerData);
			// The trigger header ends with a newline so the identifier and data written by
			// AddTriggerData start on their own line.
			details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/AreaTriggerComponent/Trigger") + "\n");
			AddTriggerData(details, areaTriggerData.TriggerIdentifier, areaTriggerData.TriggerData);

			// TriggerData, already shown through AddTriggerData, is among the trailing names,
			// along with Criteria, Enabled and Restriction.
			AddDataFromReflection(details, areaTriggerData, true, String.Empty,
				"TriggerData", "Criteria", "Enabled", "Restriction");
		}
	}

	/// <summary>
	/// This has no override, so it inherits the base drawer's AddInformation. The attribute alone
	/// registers it for artifact markets.
	/// </summary>
	[EditorTooltipDrawer(typeof(ArtifactMarketComponent))]
	[Preserve]
	public class ArtifactMarketComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
	{
		
	}

	[EditorTooltipDrawer(typeof(ArtifactPickupComponent))]
	[Preserve]
	public class ArtifactPickupComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
	{
		public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity,
			IMapEntityComponentBlueprint component)
		{
			ArtifactPickupComponent artifactPickupComponent = (ArtifactPickupComponent)component;
			
			// When the entity also has a RandomArtifactPickupComponent, this drawer returns before
			// creating any data, so no artifact name line is added for it.
			if (entity.Blueprint.HasComponentBlueprint<RandomArtifactPickupComponent>())
			{
				return;
			}
			
			var artifactData = artifactPickupComponent.CreateOverridableData() as ArtifactPickupComponentOverridableData;
			entity.Format.PopulateOverridableData(ObjectSerializer, artifactData);

			// The artifact's localized name is found from the type in its reference and shown
			// highlighted, followed by the interaction line.
			details.Texts.Add($"<hl>{ArtifactLookup.GetLocalizedName(artifactData.Reference.type)}</hl>\n");
			details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/ArtifactPickupComponent/Interaction"));
		}
	}

	[EditorTooltipDrawer(typeof(AtmosphereComponent))]
	[Preserve]
	public class AtmosphereComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
	{
		public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity,
			IMapEntityComponentBlueprint component)
		{
			AtmosphereComponent atmosphereComponent = (AtmosphereComponent)component;
			var atmosphereData = atmosphereComponent.CreateOverridableData() as AtmosphereComponentOverridableData;
			entity.Format.PopulateOverridableData(ObjectSerializer, atmosphereData);
			// The camera header is followed by every atmosphere field through reflection, with no
			// names left out.
			details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/AtmosphereComponent/Camera") + "\n");
			AddDataFromReflection(details, atmosphereData, true, String.Empty);
		}
	}
	
	/// <summary>
	/// This has no body, so it relies on the inherited drawer behaviour and only claims
	/// AutoTriggerComponent.
	/// </summary>
	[EditorTooltipDrawer(typeof(AutoTriggerComponent))]
	[Preserve]
	public class AutoTriggerComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
	{
		
	}
	
	/// <summary>
	/// This has no body, so it relies on the inherited drawer behaviour and only claims
	/// BacteriasPerLevelComponent.
	/// </summary>
	[EditorTooltipDrawer(typeof(BacteriasPerLevelComponent))]
	[Preserve]
	public class BacteriasPerLevelComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
	{
		
	}
	
	[EditorTooltipDrawer(typeof(BasedOnFactionComponent))]
	[Preserve]
	public class BasedOnFactionComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
	{
		public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity,
			IMapEntityComponentBlueprint component)
		{
			BasedOnFactionComponent? basedOnComponent = component as BasedOnFactionComponent;
			var basedOnData = basedOnComponent.CreateOverridableData() as BasedOnFactionComponentOverridableData;
			entity.Format.PopulateOverridableData(ObjectSerializer, basedOnData);
			// No names are passed after the prefix, so the whole populated data object is handed
			// to the reflection pass.
			AddDataFromReflection(details, basedOnData, true, String.Empty);
		}
	}

	[EditorTooltipDrawer(typeof(BeaconComponent))]
	[Preserve]
	public class BeaconComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
	{
		/// <summary>
		/// Zenject fills this field when GetDrawerForType instantiates the drawer through the
		/// container.
		/// </summary>
		[Inject] private IGameConfig _gameConfig;
	}

	[EditorTooltipDrawer(typeof(CameraFocusPointComponent))]
	[Preserve]
	public class CameraFocusPointComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
	{
		public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity,
			IMapEntityComponentBlueprint component)
		{
			CameraFocusPointComponent cameraFocusComponent = (CameraFocusPointComponent)component;
			var cameraFocusData = cameraFocusComponent.CreateOverridableData() as CameraFocusPointComponentOverridableData;
			entity.Format.PopulateOverridableData(ObjectSerializer, cameraFocusData);

			// The camera type is translated first, so the Type line below can use the localized
			// name. The Name and Type keys are shared LevelEditor/Tooltip entries, and a null
			// result becomes an empty string.
			CachedEnumTranslation translatedType = EnumLocalizer.GetTranslation(typeof(CameraFocusPointType), cameraFocusData.Type.ToString());
			details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/CameraFocusPointComponent/Focus"));
			details.Texts.Add(LocalizationHandler.GetText("LevelEditor/Tooltip/Name", cameraFocusData.Name) ?? String.Empty);
			details.Texts.Add(LocalizationHandler.GetText("LevelEditor/Tooltip/Type", translatedType.name) ?? String.Empty);
			
			AddDataFromReflection(details, cameraFocusData, true, String.Empty);
		}
	}

	[EditorTooltipDrawer(typeof(ChooseRewardOnInteractComponent))]
	[Preserve]
	public class ChooseRewardOnInteractComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
	{
		public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity,
			IMapEntityComponentBlueprint component)
		{
			ChooseRewardOnInteractComponent chooseComponent = (ChooseRewardOnInteractComponent)component;
			var chooseData = chooseComponent.CreateOverridableData() as ChooseRewardOnInteractComponentOverridableData;
			entity.Format.PopulateOverridableData(ObjectSerializer, chooseData);

			details.Texts.Add("\n" + LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/ChooseRewardOnInteractComponent/ChooseOne"));
			
			// The reward and penalty explanations are each added only when their list has entries,
			// so an empty list adds no blank section.
			if (chooseData.Reward.RewardDataList.Count > 0)
			{
				details.Texts.Add(GetRewardExplanation(chooseData.Reward));
			}
			
			if (chooseData.Penalty.PenaltyDataList.Count > 0)
			{
				details.Texts.Add(GetPenaltyExplanation(chooseData.Penalty));
			}

			// The destroy note comes last and appears only when DestroyOnInteract is set.
			if (chooseData.DestroyOnInteract)
			{
				details.Texts.Add("\n" + LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/ChooseRewardOnInteractComponent/Destroy"));
			}
		}
	}

	[EditorTooltipDrawer(typeof(ClaimableComponent))]
	[Preserve]
	public class ClaimableComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
	{
		public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity,
			IMapEntityComponentBlueprint component)
		{
			ClaimableComponent claimableComponent = (ClaimableComponent)component;

			// An entity that also has an agnostic town or a random mine gets no ownership lines
			// from this drawer. The check runs before any data is created.
			if (entity.Blueprint.HasComponentBlueprint<AgnosticTownComponent>() ||
				entity.Blueprint.HasComponentBlueprint<RandomMineComponent>())
			{
				return;
			}
			
			var claimableData = claimableComponent.CreateOverridableData() as ClaimableComponentOverridableData;
			entity.Format.PopulateOverridableData(ObjectSerializer, claimableData);

			// The starting team's enum value is translated by name and shown highlighted after the
			// owner label.
			CachedEnumTranslation translatedTeamType_ = EnumLocalizer.GetTranslation(typeof(StartingTeamType), claimableData.StartingTeam.Team.ToString());
			details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/ClaimableComponent/OwnedBy") + " <hl>" + translatedTeamType_.name + "</hl>\n");
			
			// The claimed-from-start flag is shown as localized text through the bool's Localize
			// extension, not as a raw true or false.
			details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/ClaimableComponent/Claimed") + " <hl>" + claimableData.IsClaimedFromStart.Localize(LocalizationHandler) + "</hl>\n");
			details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/ClaimableComponent/Vision") + $" <hl>{claimableData.ViewRadius}</hl>\n");
		
			// StartingTeam, IsClaimedFromStart and ViewRadius are the three fields written out
			// above.
			AddDataFromReflection(details, claimableData, true, String.Empty, "StartingTeam", "IsClaimedFromStart", "ViewRadius");
		}
	}

	[EditorTooltipDrawer(typeof(ColorTintComponent))]
	[Preserve]
	public class ColorTintComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
	{
		public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity,
			IMapEntityComponentBlueprint component)
		{
			ColorTintComponent colorComponent = (ColorTintComponent)component;
			var colorData = colorComponent.CreateOverridableData() as ColorTintComponentOverridableData;
			entity.Format.PopulateOverridableData(ObjectSerializer, colorData);
			// The line is tinted with the color it describes, with the float4 components read as
			// r, g, b, a. For example, (1, 0, 0, 1) gives red text.
			details.Texts.Add($"{LocalizationHandler.GetText("LevelEditor/ColorTintComponentOverridableData/Color")}: {colorData.Color}"
				.Color(new Color(colorData.Color.x, colorData.Color.y, colorData.Color.z, colorData.Color.w)));
			AddDataFromReflection(details, colorData, true, String.Empty, "Color");
		}
	}

	[EditorTooltipDrawer(typeof(CommanderSpawnpointComponent))]
	[Preserve]
	public class CommanderSpawnpointComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
	{
		public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity,
			IMapEntityComponentBlueprint component)
		{
			CommanderSpawnpointComponent commanderSpawnpointComponent = (CommanderSpawnpointComponent)component;
			var commanderSpawnpointData = commanderSpawnpointComponent.CreateOverridableData() as CommanderSpawnpointComponentOverridableData;
			entity.Format.PopulateOverridableData(ObjectSerializer, commanderSpawnpointData);
			// The commander's name fills the name placeholder in the Spawns text through an
			// anonymous object.
			details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/CommanderSpawnpointComponent/Spawns", 
				new { name = commanderSpawnpointData.Commander.Name }));

			// The area trigger block has a header, a description, the radius taken from Distance,
			// and then the trigger details. It is skipped unless the trigger is active.
			if (commanderSpawnpointData.AreaTrigger.State == CommanderTriggerState.TriggerActive)
			{
				details.Texts.Add("\n" + LocalizationHandler.GetText("LevelEditor/Tooltip/AreaTrigger"));
				details.Texts.Add(LocalizationHandler.GetText("LevelEditor/Tooltip/AreaTrigger/Description") ?? String.Empty);
				details.Texts.Add(LocalizationHandler.GetText("LevelEditor/Tooltip/Radius", commanderSpawnpointData.AreaTrigger.Distance) ?? String.Empty);
				AddTriggerData(details, commanderSpawnpointData.AreaTrigger.TriggerIdentifier, commanderSpawnpointData.AreaTrigger.TriggerData);
			}

			// The pre-battle and post-battle triggers are each shown only when their state is
			// TriggerActive.
			if (commanderSpawnpointData.PreBattleTrigger.State == CommanderTriggerState.TriggerActive)
			{
				details.Texts.Add("\n<hl>" + LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/CommanderSpawnpointComponent/PreBattleTrigger") + "</hl>");
				AddTriggerData(details, commanderSpawnpointData.PreBattleTrigger.TriggerIdentifier, commanderSpawnpointData.PreBattleTrigger.TriggerData);
			}

			if (commanderSpawnpointData.PostBattleTrigger.State == CommanderTriggerState.TriggerActive)
			{
				details.Texts.Add("\n<hl>" + LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/CommanderSpawnpointComponent/PostBattleTrigger") + "</hl>");
				AddTriggerData(details, commanderSpawnpointData.PostBattleTrigger.TriggerIdentifier, commanderSpawnpointData.PostBattleTrigger.TriggerData);
			}

			// The general trigger list follows the same rule as the town drawer: only active
			// triggers, each headed by its raw enum name.
			foreach (CommanderTriggerData triggerData in commanderSpawnpointData.Triggers)
			{
				if (triggerData.State == CommanderTriggerState.TriggerActive)
				{
					details.Texts.Add($"\n<hl>{triggerData.Type}</hl>");
					AddTriggerData(details, triggerData.TriggerIdentifier, triggerData.TriggerData);
				}
			}
			
			// Only Triggers and Commander are named here. AreaTrigger, PreBattleTrigger and
			// PostBattleTrigger are not in the list.
			AddDataFromReflection(details, commanderSpawnpointData, true, String.Empty, "Triggers", "Commander");
		}
	}

	[EditorTooltipDrawer(typeof(DwellingBasedOnFactionComponent))]
	[Preserve]
	public class DwellingBasedOnFactionComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
	{
		public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity,
			IMapEntityComponentBlueprint component)
		{
			DwellingBasedOnFactionComponent dwellingComponent = (DwellingBasedOnFactionComponent)component;
			var dwellingData = dwellingComponent.CreateOverridableData() as DwellingBasedOnFactionComponentOverridableData;
			entity.Format.PopulateOverridableData(ObjectSerializer, dwellingData);
			// The reflection pass runs first with the four multiplier fields named. The
			// multipliers are then drawn separately, so they follow the other fields.
			AddDataFromReflection(details, dwellingData, true, String.Empty, "SizeStartingMultiplier", "SizeIncreaseMultiplier", "SizeMaxMultiplier", "CostMultiplier");

			// The util is given details, the localization handler and a key prefix. Each TryDraw
			// call below passes a field name with its value.
			var drawerUtil = new MultiplierDetailsDrawerUtil(details, LocalizationHandler, "LevelEditor/DwellingBasedOnFactionComponentOverridableData");

			drawerUtil.TryDraw("SizeStartingMultiplier", dwellingData.SizeStartingMultiplier);
			drawerUtil.TryDraw("SizeIncreaseMultiplier", dwellingData.SizeIncreaseMultiplier);
			drawerUtil.TryDraw("SizeMaxMultiplier", dwellingData.SizeMaxMultiplier);
			drawerUtil.TryDraw("CostMultiplier", dwellingData.CostMultiplier);
		}
	}

	/// <summary>
	/// This has no body, so it relies on the inherited drawer behaviour and only claims
	/// FactionComponent.
	/// </summary>
	[EditorTooltipDrawer(typeof(FactionComponent))]
	[Preserve]
	public class FactionComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
	{
	}
}
