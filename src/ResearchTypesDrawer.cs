/*
 * Draws a ResearchWrapper field as two dropdowns: a faction picker and a research picker listing
 * the researches that faction can buy. The first SetContainer call on any instance builds a static
 * table, shared by all instances, from the BuyResearchActionProvider categories of each faction's
 * large research buildings. Create makes sure the stored research is in that table and preselects
 * the first faction that offers it. It then fills the research dropdown through
 * UpdateResearchDropdown, which runs again whenever the faction changes. Each research pick is
 * stored as a new ResearchWrapper.
 */
using SongsOfConquest.Client;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Adventure;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.GameActions;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Research;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
	[FieldDrawer(typeof(ResearchWrapper))]
	[Preserve]
	public class ResearchTypesDrawer : IFieldDrawer
	{
		/// <summary>
		/// One entry per research definition: LocalizationKey is its stack's name key and
		/// NumberInStack its zero-based position in that stack.
		/// </summary>
		public class ResearchInfo
		{
			public ResearchTypes Type;
			public string LocalizationKey;
			public int NumberInStack;
		}

		/// <summary>
		/// Static and built once, so every drawer instance shares it and it is never rebuilt.
		/// </summary>
		private static Dictionary<FactionTypes, List<ResearchInfo>> _researchPerFaction = null;

		private ILocalizationHandler _localizationHandler;
		private IMapEntityManifest _mapEntityManifest;
		private readonly IConvertTownTable _convertTownTable;
		private readonly IEnumLocalizer _enumLocalizer;

		private IFieldContainer _container;
		private IUITextMeshDropdown _factionDropdown;
		private IUITextMeshDropdown _researchDropdown;

		public ResearchTypesDrawer(ILocalizationHandler localizationHandler, IMapEntityManifest mapEntityManifest, IConvertTownTable convertTownTable, IEnumLocalizer enumLocalizer)
		{
			_localizationHandler = localizationHandler;
			_mapEntityManifest = mapEntityManifest;
			_convertTownTable = convertTownTable;
			_enumLocalizer = enumLocalizer;
		}

		private void SetUpStaticData()
		{
			if (_researchPerFaction == null)
			{
				_researchPerFaction = new Dictionary<FactionTypes, List<ResearchInfo>>();
				// Covers faction values 1 through 4, added in that order; Create relies on this
				// when it maps dropdown index x to faction x + 1.
				for (int i = 1; i < 5; i++)
				{
					// Each large research building id is resolved to its blueprint through the
					// manifest.
					IEnumerable<IMapEntityBlueprint> lrbs = _convertTownTable.GetLargeResearchBuildings((FactionTypes)i).Select(lrb => _mapEntityManifest.GetBlueprint((ushort)lrb));

					List<ResearchInfo> researches = new List<ResearchInfo>();
					foreach (IMapEntityBlueprint lrb in lrbs)
					{
						// Only BuyResearchActionProvider entries contribute, and all their
						// categories are flattened into one sequence.
						foreach (ResearchCategory category in lrb.GetComponentBlueprint<Common.Entities.ActionProviderComponent>()
							.ActionProviders.Where(x => x is BuyResearchActionProvider)
							.SelectMany(brap => ((BuyResearchActionProvider)brap).Categories).ToList())
						{
							foreach (ResearchStack stack in category.Stacks)
							{
								for (int k = 0; k < stack.Definitions.Count; k++)
								{
									ResearchDefinition researchDefinition = stack.Definitions[k];
									// For example, a stack with three definitions adds three
									// entries with NumberInStack 0, 1 and 2, all sharing the
									// stack's name key.
									researches.Add(new ResearchInfo { LocalizationKey = stack.NameKey, NumberInStack = k, Type = researchDefinition.ResearchType });
								}
							}
						}
					}

					_researchPerFaction.Add((FactionTypes)i, researches);
				}
			}
		}

		public void SetContainer(IFieldContainer container)
		{
			_container = container;

			// Must run before Create, which reads the table.
			SetUpStaticData();
		}

		public void Create(IMenuFactoryCollection menuFactory)
		{
			IUITransform layoutParent = menuFactory.CreateVerticalLayout(_container.Parent);

			ResearchWrapper containerValue = (ResearchWrapper)_container.GetValue();
			// A research no faction has, such as InvalidResearch (the value of a new
			// ResearchWrapper), is replaced by the first faction's first research.
			if (!_researchPerFaction.Values.Any(list => list.Any(ri => ri.Type == containerValue.ResearchType)))
			{
				_container.SetValue(containerValue = new ResearchWrapper(_researchPerFaction.Values.First()[0].Type));
			}
			// If more than one faction offers the research, the first one in the table is chosen.
			FactionTypes selectedFaction = _researchPerFaction.First(kvp => kvp.Value.Any(ri => ri.Type == containerValue.ResearchType)).Key;
			// The faction options come from the table's keys, so preselecting faction f uses index
			// f - 1.
			_factionDropdown = menuFactory.CreateTextMeshDropdown(
				layoutParent,
				_localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Faction"),
				_localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Faction/Tooltip"),
				_researchPerFaction.Keys.Select(faction =>
				{
					CachedEnumTranslation ets = _enumLocalizer.GetTranslation(typeof(FactionTypes), faction.ToString());
					return new UITextMeshDropdown.Option(ets.name, ets.tooltip, null, ets.tooltipDetails);
				}).ToList(),
				(int)selectedFaction - 1,
				(x) =>
				{
					// selectedFaction is a local captured by both dropdown callbacks, so a faction
					// change also changes which list later research picks index into.
					selectedFaction = (FactionTypes)(x + 1);
					UpdateResearchDropdown(_researchDropdown, selectedFaction);
				}
			);

			// Created with no options; UpdateResearchDropdown below fills it and preselects the
			// stored research.
			_researchDropdown = menuFactory.CreateTextMeshDropdown(
				layoutParent,
				_container.LocalizedName,
				_container.LocalizedTooltip,
				new List<UITextMeshDropdown.Option>(),
				0,
				(x) => { _container.SetValue(new ResearchWrapper(_researchPerFaction[selectedFaction][x].Type)); }
			);
			UpdateResearchDropdown(_researchDropdown, selectedFaction, containerValue);

			_researchDropdown.Interactable = _container.IsActive;
			_factionDropdown.Interactable = _container.IsActive;

			_container.OnActiveChanged += HandleContainerActiveChanged;
		}

		private void HandleContainerActiveChanged(bool isActive)
		{
			_researchDropdown.Interactable = isActive;
			_factionDropdown.Interactable = isActive;
		}

		public void Refresh(bool shouldShow)
		{
			if (_researchDropdown != null)
			{
				_researchDropdown.Active = shouldShow;
			}
			if (_factionDropdown != null)
			{
				_factionDropdown.Active = shouldShow;
			}
		}

		public void Destroy()
		{
			_container.OnActiveChanged -= HandleContainerActiveChanged;

			// Each dropdown's callback is cleared before the dropdown is destroyed.
			_researchDropdown.OnDropdownValueChanged = null;
			_researchDropdown.Destroy();
			_researchDropdown = null;

			_factionDropdown.OnDropdownValueChanged = null;
			_factionDropdown.Destroy();
			_factionDropdown = null;
		}

		/// <summary>
		/// Without a selection the first option is chosen; with one, its position in the faction's
		/// list is selected, and Create ensures that position exists.
		/// </summary>
		private void UpdateResearchDropdown(IUITextMeshDropdown researchDropdown, FactionTypes selectedFaction, ResearchWrapper selection = null)
		{
			List<UITextMeshDropdown.Option> options = new List<UITextMeshDropdown.Option>();
			foreach (ResearchInfo ri in _researchPerFaction[selectedFaction])
			{
				CachedEnumTranslation ett = _enumLocalizer.GetTranslation(typeof(ResearchTypes), ri.Type.ToString());
				// For example, the second definition of a stack shows the stack's localized name
				// followed by 2.
				string text = string.Format("{0} {1}", _localizationHandler.GetText(ri.LocalizationKey), ri.NumberInStack + 1);
				options.Add(new UITextMeshDropdown.Option(text, ett.tooltip, null, ett.tooltipDetails));
			}
			researchDropdown.SetDropdownOptions(options);

			if (selection != null)
			{
				int index = _researchPerFaction[selectedFaction].FindIndex(ri => ri.Type == selection.ResearchType);
				researchDropdown.DropdownValue = index;
			}
			else
			{
				researchDropdown.DropdownValue = 0;
			}
		}
	}
}
