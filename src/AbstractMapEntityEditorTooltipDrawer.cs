/*
 * Builds the text lines of a level editor tooltip for a map entity. AddInformation creates the
 * component's overridable data, fills it from the entity's format, and passes it to
 * AddDataFromReflection. That method walks the data's fields by reflection and writes localized
 * "name: <hl>value</hl>" lines into details.Texts, recursing into nested objects. Lists of
 * TriggerData become one numbered block through AddTriggerData, which uses GetRewardExplanation
 * and GetPenaltyExplanation for reward and penalty triggers. Subclasses can override
 * AddInformation and reuse these helpers, and all of them read the injected services below.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Linq;
using Fennelia.Sound;
using Fennelia.Utilities;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Army;
using SongsOfConquest.Common.Artifacts;
using SongsOfConquest.Common.Bacterias;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Gamestate.Commander;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Penalties;
using SongsOfConquest.Common.Rewards;
using SongsOfConquest.Common.Skills;
using SongsOfConquest.Client.Gamestate;
using SongsOfConquest.Client.Settings;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
	public abstract class AbstractMapEntityEditorTooltipDrawer : IMapEntityEditorTooltipDrawer
	{
		/// <summary>
		/// Filled by Zenject injection, so these services are null until the container has injected
		/// the drawer, and none of the helpers below work on an instance built with plain new.
		/// </summary>
		[Inject]
		protected ILevelEditorFacade Facade;
		[Inject]
		protected IObjectSerializer ObjectSerializer;
		[Inject]
		protected ILocalizationHandler LocalizationHandler;
		[Inject]
		protected IFactionLookup FactionLookup;
		[Inject]
		protected IArmyFactory ArmyFactory;
		[Inject]
		protected IBacteriaLookup BacteriaLookup;
		[Inject]
		protected IJsonSerializer JsonSerializer;
		[Inject]
		protected IArtifactLookup ArtifactLookup;
		[Inject]
		protected ISkillLookup SkillLookup;
		[Inject]
		protected IEnumLocalizer EnumLocalizer;
		[Inject]
		protected IClientSettings ClientSettings;

		/// <summary>
		/// One commander state shared by every call to GetRewardExplanation on this drawer, passed
		/// to reward localization rather than a real commander's state.
		/// </summary>
		protected CommanderState TempCommanderState = new CommanderState(34);

		/// <summary>
		/// Order matters: the blueprint gives fresh default data, the entity's format then writes
		/// its overridden values into that same object, and only then is it read. Without the
		/// populate step the tooltip would show blueprint defaults.
		/// </summary>
		public virtual void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity,
			IMapEntityComponentBlueprint component)
		{
			var componentData = component.CreateOverridableData();
			entity.Format.PopulateOverridableData(ObjectSerializer, componentData);
			// true here means only fields carrying a LevelEditorAttribute are listed at the top
			// level.
			AddDataFromReflection(details, componentData, true, "");
		}

		/// <summary>
		/// Appends lines to details.Texts in field declaration order as returned by reflection.
		/// fieldsToSkip holds field names to leave out; prefix is only written on the line for a
		/// nested object that is null.
		/// </summary>
		protected void AddDataFromReflection(LevelEditorMapEntityDetails details, object reflectionObject,
			bool requireLevelEditorAttribute, string prefix = "", params string[] fieldsToSkip)
		{
			Type type = reflectionObject.GetType();
			// Both public and non-public instance fields are read, so private serialized fields
			// can be shown; static fields are not.
			FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			// The methods are not used here directly; they go to the ShowIf and HideIf checks,
			// which may refer to methods as well as fields of the same object.
			MethodInfo[] methods = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			for (int i = 0; i < fields.Length; i++)
			{
				FieldInfo fieldInfo = fields[i];
				object[] customAttributes = fieldInfo.GetCustomAttributes(false);
				LevelEditorAttribute levelEditorAttribute = customAttributes.OfType<LevelEditorAttribute>().FirstOrDefault();
				// With the attribute required, a field needs one whose UnityEditorOnly is false,
				// or the app must be running in the Unity editor, and its content profile must
				// include the current debug content profile.
				if (!requireLevelEditorAttribute || (
					levelEditorAttribute != null
					&& (!levelEditorAttribute.UnityEditorOnly || Application.isEditor)
					&& ContentProfileExtensions.IsIncludedInProfile(ClientSettings.Debug.ContentProfile,
						levelEditorAttribute.ValidContentProfile)))
				{
					// HideInInspector and LevelEditorHide always hide a field, even when
					// requireLevelEditorAttribute is false, and a name in fieldsToSkip is matched
					// exactly.
					if (!customAttributes.Any(x => x is HideInInspector)
					    && !customAttributes.Any(x => x is LevelEditorHideAttribute)
					    && (fieldsToSkip == null || !fieldsToSkip.Contains(fieldInfo.Name)))
					{
						// Only lists of TriggerData are shown; a List of any other element type
						// takes this branch and produces no lines at all.
						if (fieldInfo.FieldType.IsGenericType && fieldInfo.FieldType.GetGenericTypeDefinition() == typeof(List<>))
						{
							if (fieldInfo.FieldType.GetGenericArguments().Single() == typeof(TriggerData))
							{
								List<TriggerData> triggers = fieldInfo.GetValue(reflectionObject) as List<TriggerData>;
								// An empty identifier is passed, so no identifier line is written
								// before the trigger list.
								AddTriggerData(details, string.Empty, triggers);
							}
						}
						else
						{
							// Should we show this field?
							bool includeField = true;
							foreach (LevelEditorShowIfAttribute showIfAttribute in customAttributes.OfType<LevelEditorShowIfAttribute>())
							{
								// Each ShowIf check overwrites includeField, so with several
								// ShowIf attributes only the last one's result decides.
								includeField = LevelEditorAttributeUtility.CheckShowIfAttribute(
									showIfAttribute, reflectionObject, fields, methods);
							}

							if (includeField)
							{
								// Should we show this field?
								bool hideField = false;
								foreach (LevelEditorHideIfAttribute hideIfAttribute in customAttributes.OfType<LevelEditorHideIfAttribute>())
								{
									// As with ShowIf, each HideIf check overwrites hideField, and
									// the last attribute decides.
									hideField = LevelEditorAttributeUtility.CheckHideIfAttribute(
										hideIfAttribute, reflectionObject, fields, methods);
								}

								if (!hideField)
								{
									// A null value is replaced by the string "null" so it can
									// still be formatted, which is why the null check further down
									// reads the field again.
									object value = fieldInfo.GetValue(reflectionObject) ?? "null";
									// String fields are left out when they are empty or null,
									// since a null string arrives here as "null"; a string whose
									// content is literally "null" is left out too. Non-string
									// fields always pass, including null objects.
									if (fieldInfo.FieldType != typeof(string)
									    || ((value as string != "null") && !string.IsNullOrEmpty(value as string)))
									{
										// The attribute's LanguageKey wins; otherwise the key is
										// built from the declaring type and field name, for
										// example "DataTypes/SomeData/Amount" for a field Amount
										// on a type SomeData. With requireLevelEditorAttribute
										// false the attribute may be null and the built key is
										// used.
										string prefabTextName = levelEditorAttribute?.LanguageKey
										                        ?? "DataTypes/" + type.Name + "/" + fieldInfo.Name;

										// Primitive data types (integers, strings, booleans, etc) . Can be directly added.
										// Also add enums.
										// Else, we have some serialized object that need some additional dive.
										bool isValueType = fieldInfo.FieldType.IsPrimitive
										                   || fieldInfo.FieldType == typeof(string)
										                   || fieldInfo.FieldType == typeof(Vector2)
										                   || fieldInfo.FieldType == typeof(Vector3)
										                   || fieldInfo.FieldType == typeof(Vector4)
										                   || fieldInfo.FieldType == typeof(Vector2Int)
										                   || fieldInfo.FieldType == typeof(Vector3Int);
										if (isValueType)
										{
											// Booleans are localized through Localize rather than
											// printed as True or False.
											if (fieldInfo.FieldType == typeof(bool))
											{
												bool valueAsBool = (bool)fieldInfo.GetValue(reflectionObject);
												details.Texts.Add(
													LocalizationHandler.GetText(prefabTextName) + ": <hl>"
													+ valueAsBool.Localize(LocalizationHandler) + "</hl>");
											}
											else
											{
												details.Texts.Add(string.Format("{0}: <hl>{1}</hl>", LocalizationHandler.GetText(prefabTextName), value));
											}
										}
										else if (fieldInfo.FieldType.IsEnum)
										{
											// An enum is shown by the name in its cached
											// translation, looked up from the value's ToString, so
											// a flags value combining several names is looked up
											// as the combined string.
											CachedEnumTranslation enumTranslations = EnumLocalizer.GetTranslation(fieldInfo.FieldType, value.ToString());
											details.Texts.Add(
												LocalizationHandler.GetText(prefabTextName) + ": <hl>" + enumTranslations.name + "</hl>");
										}

										// Any other type is a nested object: a bracketed header
										// line, its fields one level deeper, then an empty line as
										// a separator.
										if (!isValueType && !fieldInfo.FieldType.IsEnum)
										{
											details.Texts.Add("[" + LocalizationHandler.GetText(prefabTextName) + "]");
											// The nested call passes false, so every field of the
											// nested object is listed unless it is hidden or fails
											// a ShowIf or HideIf check.
											if (fieldInfo.GetValue(reflectionObject) != null)
												AddDataFromReflection(details, value, false, prefix + "- ");
											else
												details.Texts.Add(prefix + "- " + value);
											details.Texts.Add(string.Empty);
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// All triggers go into one string, added to details.Texts as a single entry, with lines
		/// numbered from 1 in list order.
		/// </summary>
		protected void AddTriggerData(LevelEditorMapEntityDetails details, string triggerIdentifier, List<TriggerData> triggerData)
		{
			if (!string.IsNullOrEmpty(triggerIdentifier))
			{
				details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/Identifier") + ": " + triggerIdentifier);
			}

			// An empty list adds no entry at all, not even an empty line.
			if (triggerData.Count > 0)
			{
				string triggerDetails = "";
				for (int i = 0; i < triggerData.Count; i++)
				{
					TriggerData trigger = triggerData[i];
					switch (trigger.Type)
					{
						case TriggerType.Message:
							string messageExplanation = LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/Message", trigger.MessageData.MessageType);
							triggerDetails += string.Format("{0}. {1}</hl>\n", i + 1, messageExplanation);
							break;
						case TriggerType.ShowPlayerDialogue:
							string dialogueExplanation = LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/Entries", trigger.DialogueDefinition.Entries.Count);
							triggerDetails += string.Format("{0}. {1}\n", i + 1, dialogueExplanation);
							break;
						case TriggerType.GiveReward:
							triggerDetails += string.Format("{0}. {1}:\n", i + 1, LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/Rewards"));
							// A reward trigger writes a header line such as "3. Rewards:" and then
							// one line per reward data from GetRewardExplanation.
							triggerDetails += GetRewardExplanation(trigger.Reward);
							break;
						case TriggerType.GivePenalty:
							triggerDetails += string.Format("{0}. {1}:\n", i + 1, LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/Penalties"));
							// Penalties follow the same layout as rewards: a numbered header, then
							// one line per penalty data.
							triggerDetails += GetPenaltyExplanation(trigger.Penalty);
							break;
						case TriggerType.UnbanCommander:
							string commUnbanString = LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/UnbanCommander", trigger.CommanderToUnban.Commander.Name);
							triggerDetails += string.Format("{0}. {1}\n", i + 1, commUnbanString);
							break;
						case TriggerType.UnbanBuilding:
							string buildUnbanString = LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/UnbanBuilding", trigger.BuildingToUnban.Building.Building);
							triggerDetails += string.Format("{0}. {1}\n", i + 1, buildUnbanString);
							break;
						case TriggerType.RemoveTrigger:
							string removeTriggerString = LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/RemoveTrigger", trigger.TriggerToRemove);
							triggerDetails += string.Format("{0}. {1}\n", i + 1, removeTriggerString);
							break;
						case TriggerType.SetStoryActorVisibility:
							string setActorVisString = trigger.StoryActor.IsVisible ?
								LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/StoryActor/Show", trigger.StoryActor.Identifier) :
								LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/StoryActor/Hide", trigger.StoryActor.Identifier);
							triggerDetails += string.Format("{0}. {1}\n", i + 1, setActorVisString);
							break;
						case TriggerType.AddStoryObjective:
							// The objective's display name is itself a localization key, so it is
							// resolved before being inserted into the outer text.
							string setObjectiveString = LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/StoryObjective", LocalizationHandler.GetText(trigger.StoryObjective.DisplayName));
							triggerDetails += string.Format("{0}. {1}\n", i + 1, setObjectiveString);
							break;
						case TriggerType.GameOver:
							string gameOverString = trigger.StoryActor.IsVisible ? 
								LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/GameOver/Victory") :
								LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/GameOver/Defeat");
							triggerDetails += string.Format("{0}. {1}\n", i + 1, gameOverString);
							break;
						case TriggerType.ShowLandscaperPopup:
							triggerDetails += string.Format("{0}. {1}\n", i + 1, LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/Landscaper", trigger.Landscaper.Identifier));
							break;
						case TriggerType.ConfigureMusic:
							triggerDetails += string.Format("{0}. {1}\n", i + 1, LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/Music", trigger.Music.Type));
							break;
						case TriggerType.AutoSave:
							triggerDetails += string.Format("{0}. {1}\n", i + 1, LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/AutoSave"));
							break;
						case TriggerType.KillTeam:
							triggerDetails += LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/KillTeam", trigger.KillTeam.teamToKill.Team.ToString()) + "\n";
							break;
						default:
							// Trigger types without their own case show only their localized enum
							// name, for example "4. " followed by that name.
							CachedEnumTranslation translatedTrigger = EnumLocalizer.GetTranslation(typeof(TriggerType), trigger.Type.ToString());
							triggerDetails += string.Format("{0}. {1}\n", i + 1, translatedTrigger.name);
							break;
					}
				}

				details.Texts.Add(triggerDetails);
			}
		}

		/// <summary>
		/// Returns one line per entry in PenaltyDataList, each ending in a newline, or an empty
		/// string when the list is empty.
		/// </summary>
		protected string GetPenaltyExplanation(RuntimePenalty penalty)
		{
			string penaltyDetails = string.Empty;
			foreach (RuntimePenaltyData penaltyData in penalty.PenaltyDataList)
			{
				// Random hostile spawns are spelled out field by field in one line, since this
				// branch does not go through the penalty data container.
				if (penaltyData.PenaltyType == RuntimePenaltyType.CreateRandomHostile)
				{
					string penaltyText = LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/Penalty/Spawn");
					string faction = LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/Penalty/Faction", penaltyData.CreateRandomHostile.Faction);
					string tier = LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/Penalty/Tier", penaltyData.CreateRandomHostile.Tier);
					string maxCost = LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/Penalty/MaxCost", penaltyData.CreateRandomHostile.MaxCost);
					string spawnLocation = LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/Penalty/SpawnLocation", penaltyData.CreateRandomHostile.SpawnLocation);
					string troopCount = LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/Abstract/Penalty/TroopCount", penaltyData.CreateRandomHostile.TroopCount);
					penaltyDetails += penaltyText + " (" + faction + ", " + tier + ", " + maxCost + "," + spawnLocation + "," + troopCount + ")\n";
				}
				else
				{
					// Every other penalty type is turned into a container and localized by the
					// container itself.
					RuntimePenaltyDataContainer penaltyReward = penaltyData.ExtractPenaltyData(5000);
					penaltyDetails += penaltyReward.GetLocalized(LocalizationHandler, FactionLookup) + "\n";
				}
			}

			return penaltyDetails;
		}

		/// <summary>
		/// Returns one line per entry in RewardDataList, each ending in a newline. Three types get
		/// editor-specific texts, and every other type is localized by its reward container.
		/// </summary>
		protected string GetRewardExplanation(RuntimeReward reward)
		{
			string rewardDetails = string.Empty;
			foreach (RuntimeRewardData rewardData in reward.RewardDataList)
			{
				switch (rewardData.RewardType)
				{
					case RuntimeRewardType.RandomTroopInFaction:
						rewardDetails += LocalizationHandler.GetText("LevelEditor/Tooltip/RandomTroopInFaction",
							rewardData.RandomTroopInFactionReward.CostMinMax,
							rewardData.RandomTroopInFactionReward.TierMinMax,
							rewardData.RandomTroopInFactionReward.UpgradeType) + "\n";
						break;
					case RuntimeRewardType.RandomArtifact:
						rewardDetails += LocalizationHandler.GetText("LevelEditor/Tooltip/RandomArtifact",
							rewardData.RandomArtifact.Category,
							rewardData.RandomArtifact.Tier) + "\n";
						break;
					case RuntimeRewardType.StoryObjective:
						rewardDetails += LocalizationHandler.GetText("LevelEditor/Tooltip/StoryObjective",
							LocalizationHandler.GetText(rewardData.StoryObjective.DisplayName)) + "\n";
						break;
					default:
						RuntimeRewardDataContainer reward_ = rewardData.ExtractReward(5000);
						// TempCommanderState is the shared scratch state declared above, not the
						// state of any commander on the map.
						rewardDetails += reward_.GetLocalized(TempCommanderState, JsonSerializer, LocalizationHandler, FactionLookup, ArmyFactory, BacteriaLookup, ArtifactLookup, SkillLookup) + "\n";
						break;
				}
			}

			return rewardDetails;
		}
	}
}
