/*
 * Draws a RandomTroopReference field as a vertical group of five controls: faction, tier and
 * upgrade dropdowns, a gold input and a troop count slider. RandomTroopReferenceDrawer keeps the
 * services. Its Create builds a RandomTroopReferenceDrawerInstance that owns the controls, and
 * Refresh and Destroy pass straight through to that instance. Each control's callback edits one
 * member of the reference read at construction and writes the whole reference back with SetValue.
 * The container's OnActiveChanged event sets all five controls' interactivity until Destroy
 * unsubscribes.
 */
using SongsOfConquest.Client;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Localization;
using Unity.Mathematics;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
	[FieldDrawer(typeof(RandomTroopReference))]
	[Preserve]
	public class RandomTroopReferenceDrawer : IFieldDrawer
	{
		private ILocalizationHandler _localizationHandler;
		private IFactionLookup _factionLookup;
		private readonly IEnumLocalizer _enumLocalizer;
		private readonly Client.Settings.IClientSettings _clientSettings;

		IFieldContainer _container;
		private RandomTroopReferenceDrawerInstance _drawer;

		public RandomTroopReferenceDrawer(ILocalizationHandler localizationHandler, IFactionLookup factionLookup, IEnumLocalizer enumLocalizer, Client.Settings.IClientSettings clientSettings)
		{
			_localizationHandler = localizationHandler;
			_factionLookup = factionLookup;
			_enumLocalizer = enumLocalizer;
			_clientSettings = clientSettings;
		}

		public void SetContainer(IFieldContainer container)
		{
			_container = container;
		}

		public void Create(IMenuFactoryCollection menuFactory)
		{
			_drawer = new RandomTroopReferenceDrawerInstance(menuFactory, _container, _localizationHandler, _factionLookup, _enumLocalizer, _clientSettings);
		}

		public void Refresh(bool shouldShow)
		{
			// The null-conditional call makes Refresh or Destroy before Create, or a second
			// Destroy, do nothing.
			_drawer?.Refresh(shouldShow);
		}

		public void Destroy()
		{
			_drawer?.Destroy();
			// Clearing the instance lets a later Create build a fresh one.
			_drawer = null;
		}
	}

	/// <summary>
	/// The constructor builds every control, so all fields stay set from construction until Destroy
	/// clears them.
	/// </summary>
	public class RandomTroopReferenceDrawerInstance
	{
		IFieldContainer _container;

		IUITransform _layoutParent;
		private IUITextMeshDropdown _factionDropdown;
		private IUITextMeshDropdown _tierDropdown;
		private IUITextMeshDropdown _upgradeDropdown;
		private IUITextMeshInputField _goldValue;
		private IUISlider _troopCountSlider;

		public RandomTroopReferenceDrawerInstance(IMenuFactoryCollection menuFactory, IFieldContainer container, ILocalizationHandler localizationHandler, IFactionLookup factionLookup, IEnumLocalizer enumLocalizer, Client.Settings.IClientSettings clientSettings)
		{
			_container = container;

			// Every callback below captures this same reference, so edits from different controls
			// build on each other before each SetValue.
			RandomTroopReference reference = (RandomTroopReference)container.GetValue();

			// All controls are parented to this layout, so showing, hiding or destroying it covers
			// the whole group.
			_layoutParent = menuFactory.CreateVerticalLayout(container.Parent);

			// A dropdown index is not a faction index: factionMap, filled by
			// GetFactionDropdownOptions, converts the chosen index back, and factionIndex is the
			// entry to preselect.
			_factionDropdown = menuFactory.CreateTextMeshDropdown(_layoutParent, localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Faction"), localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Faction/Tooltip"),
				FieldDrawerUtils.GetFactionDropdownOptions(factionLookup, localizationHandler, reference.faction.FactionIndex, out int[] factionMap, out int factionIndex, container, clientSettings), factionIndex, (x) => { reference.faction.FactionIndex = factionMap[x]; container.SetValue(reference); });

			// The chosen index is cast straight to TroopTier, and below to TroopUpgradeType, then
			// stored.
			_tierDropdown = menuFactory.CreateTextMeshDropdown(_layoutParent, localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Tier"), localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Tier/Tooltip"), FieldDrawerUtils.GetEnumDropdownOptions<TroopTier>(reference.tier, out int tierIndex, enumLocalizer), tierIndex, (x) => { reference.tier = (TroopTier)x; container.SetValue(reference); });
			_upgradeDropdown = menuFactory.CreateTextMeshDropdown(_layoutParent, localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Upgrade"), localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Upgrade/Tooltip"), FieldDrawerUtils.GetEnumDropdownOptions<TroopUpgradeType>(reference.upgrade, out int upgradeIndex, enumLocalizer), upgradeIndex, (x) => { reference.upgrade = (TroopUpgradeType)x; container.SetValue(reference); });
			// Gold is clamped to 1..999999, so typing 0 stores 1; the six-character limit set
			// below matches the six digits of the maximum.
			_goldValue = menuFactory.CreateTextMeshInputField(_layoutParent, localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Gold"), localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Gold/Tooltip"), reference.goldValue.ToString(), (x) => { reference.goldValue = math.max(1,math.min(999999, x.InputFieldValueInt)); container.SetValue(reference); });
			_goldValue.SetContentType(InputFieldContentType.IntegerNumber);
			_goldValue.CharacterLimit = 6;

			// The slider runs from 1 to 9 in whole steps, and the int cast truncates its float
			// before storing.
			_troopCountSlider = menuFactory.CreateSlider(_layoutParent, localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Size"), localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Size/Tooltip"), (float)reference.troopCount, 1, 9, (x) => { reference.troopCount = (int)x; container.SetValue(reference); });
			_troopCountSlider.UseWholeNumbers = true;
			_troopCountSlider.DrawAsPercent = false;

			// Initial interactivity copies the container's state; later changes arrive through
			// HandleContainerActiveChanged.
			_factionDropdown.Interactable = container.IsActive;
			_tierDropdown.Interactable = container.IsActive;
			_upgradeDropdown.Interactable = container.IsActive;
			_goldValue.Interactable = container.IsActive;
			_troopCountSlider.Interactable = container.IsActive;

			_container.OnActiveChanged += HandleContainerActiveChanged;
		}

		private void HandleContainerActiveChanged(bool isActive)
		{
			_factionDropdown.Interactable = isActive;
			_tierDropdown.Interactable = isActive;
			_upgradeDropdown.Interactable = isActive;
			_goldValue.Interactable = isActive;
			_troopCountSlider.Interactable = isActive;
		}

		public void Refresh(bool shouldShow)
		{
			if (_layoutParent != null)
			{
				_layoutParent.Active = shouldShow;
			}
		}

		public void Destroy()
		{
			// Each control is destroyed and its callback cleared, then the layout that held them
			// is destroyed, and finally all fields are nulled.
			_container.OnActiveChanged -= HandleContainerActiveChanged;

			_factionDropdown.Destroy();
			_factionDropdown.OnDropdownValueChanged = null;
			_tierDropdown.Destroy();
			_tierDropdown.OnDropdownValueChanged = null;
			_upgradeDropdown.Destroy();
			_upgradeDropdown.OnDropdownValueChanged = null;
			_goldValue.Destroy();
			_goldValue.OnInputFieldChanged = null;
			_troopCountSlider.Destroy();
			_troopCountSlider.OnSliderValueChanged = null;

			_layoutParent.Destroy();

			_factionDropdown = null;
			_tierDropdown = null;
			_upgradeDropdown = null;
			_goldValue = null;
			_troopCountSlider = null;
			_layoutParent = null;
		}
	}
}
