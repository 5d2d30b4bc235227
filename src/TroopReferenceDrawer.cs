/*
 * Edits a TroopReference in the level editor with faction, unit and upgrade dropdowns on one row
 * and, unless the field's attribute turns it off, a size slider. Changes cascade in a fixed order:
 * a faction pick resets the unit and rebuilds the unit list, rebuilding units rebuilds the upgrade
 * list, and that updates the slider range. Each control writes the whole reference back with
 * container.SetValue(reference, true). The dropdowns are spawned from and returned to an
 * IFieldDrawerPool, while the row and slider are created and destroyed directly. The registered
 * drawer only stores services and the container, and forwards Create, Refresh and Destroy.
 */
using System.Collections.Generic;
using SongsOfConquest.Client;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Gamestate.Unit;
using SongsOfConquest.Common.Localization;
using UnityEngine;
using UnityEngine.Scripting;
using IGameConfig = Fennelia.GameConfig.IGameConfig;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(TroopReference))]
    [Preserve]
    public class TroopReferenceDrawer : IFieldDrawer
    {
        /// <summary>
        /// Services are stored here only to be handed to the instance built in Create.
        /// </summary>
        private ILocalizationHandler _localizationHandler;
        private IFactionLookup _factionLookup;
        private IClientSettings _clientSettings;
        private IGameConfig _gameConfig;
        private IEnumLocalizer _enumLocalizer;
        private IFieldDrawerPool _fieldDrawerPool;

        /// <summary>
        /// Must be set before Create; the instance reads the value and attribute in its
        /// constructor.
        /// </summary>
        private IFieldContainer _container;
        /// <summary>
        /// Null before Create and after Destroy, so Refresh and Destroy do nothing then.
        /// </summary>
        private TroopReferenceDrawerInstance _drawer;


        public TroopReferenceDrawer(ILocalizationHandler localizationHandler,
            IFactionLookup factionLookup, IClientSettings clientSettings,
            IGameConfig gameConfig, IEnumLocalizer enumLocalizer, IFieldDrawerPool fieldDrawerPool)
        {
            _localizationHandler = localizationHandler;
            _factionLookup = factionLookup;
            _clientSettings = clientSettings;
            _gameConfig = gameConfig;
            _enumLocalizer = enumLocalizer;
            _fieldDrawerPool = fieldDrawerPool;
        }

        public void SetContainer(IFieldContainer container)
        {
            _container = container;
        }

        public void Create(IMenuFactoryCollection menuFactory)
        {
            _drawer = new TroopReferenceDrawerInstance(menuFactory, _container, _localizationHandler, _factionLookup,
                _clientSettings, _gameConfig, _enumLocalizer, _fieldDrawerPool);
        }

        public void Refresh(bool shouldShow)
        {
            _drawer?.Refresh(shouldShow);
        }

        public void Destroy()
        {
            _drawer?.Destroy();
            _drawer = null;
        }
    }

    /// <summary>
    /// Holds the controls and lookup arrays for one troop reference field and rebuilds the
    /// dependent dropdowns when an earlier choice changes.
    /// </summary>
    public class TroopReferenceDrawerInstance
    {
        private readonly IFieldContainer _container;
        private readonly ILocalizationHandler _localizationHandler;
        private readonly IFactionLookup _factionLookup;
        private readonly IClientSettings _clientSettings;
        private readonly IGameConfig _gameConfig;
        private readonly IEnumLocalizer _enumLocalizer;
        private readonly IFieldDrawerPool _fieldDrawerPool;

        private IUITextMeshDropdown _unitDropdown;
        private IUITextMeshDropdown _upgradeDropdown;
        /// <summary>
        /// Null when the field's TroopReferenceAttribute hides the size, so every use checks it.
        /// </summary>
        private IUISlider _sizeSlider;

        /// <summary>
        /// Converts a unit dropdown position into a unit index; replaced each time
        /// HandleFactionChanged rebuilds the unit list.
        /// </summary>
        private int[] _unitMap;
        /// <summary>
        /// Converts an upgrade dropdown position into an upgrade type; replaced each time
        /// HandleUnitChanged runs.
        /// </summary>
        private TroopUpgradeType[] _troopUpgrades;

        private IUITextMeshDropdown _factionDropdown;
        /// <summary>
        /// The row holding the three dropdowns; the slider is not inside it.
        /// </summary>
        private IUITransform _layoutParent;

        public TroopReferenceDrawerInstance(
            IMenuFactoryCollection menuFactory, IFieldContainer container, ILocalizationHandler localizationHandler,
            IFactionLookup factionLookup, IClientSettings clientSettings, IGameConfig gameConfig,
            IEnumLocalizer enumLocalizer, IFieldDrawerPool fieldDrawerPool)
        {
            _container = container;
            _localizationHandler = localizationHandler;
            _factionLookup = factionLookup;
            _clientSettings = clientSettings;
            _gameConfig = gameConfig;
            _enumLocalizer = enumLocalizer;
            _fieldDrawerPool = fieldDrawerPool;

            // The container must hold a TroopReference; all callbacks below change this one
            // object.
            TroopReference troopReference = (TroopReference) _container.GetValue();
            // Null when the field has no such attribute, which is treated as showing the size
            // slider.
            TroopReferenceAttribute troopReferenceAttribute = container.GetAttribute<TroopReferenceAttribute>();

            // Start building drawer
            _layoutParent = menuFactory.CreateHorizontalLayout(container.Parent, 20f);

            // Add faction picker
            _factionDropdown = _fieldDrawerPool.SpawnTextMeshDropdown(menuFactory, _layoutParent, string.Empty,
                _localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Faction/Tooltip"),
                FieldDrawerUtils.GetFactionDropdownOptions(_factionLookup, _localizationHandler,
                    troopReference.FactionIndex, out int[] factionMap, out int factionIndex, _container,
                    _clientSettings), factionIndex,
                x =>
                {
                    // factionMap, filled when the faction options were built, converts the
                    // dropdown position into a faction index.
                    troopReference.FactionIndex = factionMap[x];
                    // The previous unit index belonged to the old faction, so it is reset before
                    // the unit list is rebuilt.
                    troopReference.UnitIndex = 0;

                    container.SetValue(troopReference, true);

                    // Rebuilds the unit list, then the upgrades and slider, from the new faction.
                    HandleFactionChanged(troopReference);
                });

            // Add unit ID picker
            _unitDropdown = _fieldDrawerPool.SpawnTextMeshDropdown(menuFactory, _layoutParent, string.Empty,
                _localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Unit/Tooltip"),
                new List<UITextMeshDropdown.Option>(), 0, x =>
                {
                    // Uses the _unitMap built for the faction currently shown.
                    troopReference.UnitIndex = _unitMap[x];

                    container.SetValue(troopReference, true);

                    // A new unit can have different upgrades and maximum size, so those are
                    // rebuilt.
                    HandleUnitChanged(troopReference);
                });

            // Add troop upgrades picker
            _upgradeDropdown = _fieldDrawerPool.SpawnTextMeshDropdown(menuFactory, _layoutParent, string.Empty,
                _localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Upgrade/Tooltip"),
                new List<UITextMeshDropdown.Option>(), 0, x =>
                {
                    // _troopUpgrades is refilled by HandleUnitChanged and converts the dropdown
                    // position into an upgrade type.
                    troopReference.UpgradeType = _troopUpgrades[x];
                    _factionLookup.GetUnit(troopReference);
                    // A new upgrade can lower the maximum, so the size is clamped; e.g. maximum 20
                    // with size 25 stores 20.
                    int maxSize = GetTroopMaxSize(troopReference);
                    troopReference.Size = Mathf.Min(maxSize, troopReference.Size);

                    container.SetValue(troopReference, true);

                    UpdateTroopSizeSlider(troopReference);
                });

            // Add size picker
            if (troopReferenceAttribute == null || troopReferenceAttribute.ShowSize)
            {
                // Created on the container's parent rather than the row, which is why Refresh and
                // Destroy handle it apart from _layoutParent.
                _sizeSlider = menuFactory.CreateSlider(container.Parent, string.Empty,
                    _localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Size/Tooltip"), troopReference.Size,
                    0, GetTroopMaxSize(troopReference), x =>
                    {
                        // The slider reports a float, so the value is rounded before storing.
                        troopReference.Size = Mathf.RoundToInt(x);

                        container.SetValue(troopReference, true);
                    });

                _sizeSlider.UseWholeNumbers = true;
                _sizeSlider.DrawAsPercent = false;
            }

            // Initial updates
            _factionDropdown.Interactable = container.IsActive;
            // These start from the container's state; the HandleFactionChanged call below can
            // disable the unit and upgrade dropdowns again when their lists are empty.
            _unitDropdown.Interactable = container.IsActive;
            _upgradeDropdown.Interactable = container.IsActive;
            if (_sizeSlider != null)
            {
                _sizeSlider.Interactable = container.IsActive;
            }

            // Removed again in Destroy.
            container.OnActiveChanged += HandleContainerActiveChanged;

            // Continue finalizing control states
            HandleFactionChanged(troopReference);
        }

        /// <summary>
        /// Rebuilds the unit dropdown for the reference's faction, picks the position matching its
        /// unit index and passes on to HandleUnitChanged.
        /// </summary>
        private void HandleFactionChanged(TroopReference troopReference)
        {
            // Update main dropdown
            List<UITextMeshDropdown.Option> unitOptions = FieldDrawerUtils.GetUnitDropdownOptions(_factionLookup,
                _localizationHandler, _clientSettings, troopReference.FactionIndex, troopReference.UnitIndex,
                out _unitMap, out int unitIndex, _container);
            _unitDropdown.SetDropdownOptions(unitOptions);
            _unitDropdown.DropdownValue = unitIndex;
            // Disabled when the faction offers no units, even if the container is active.
            _unitDropdown.Interactable = _container.IsActive && unitOptions.Count > 0;


            // Finalize
            HandleUnitChanged(troopReference);
        }

        /// <summary>
        /// Rebuilds the upgrade dropdown for the current unit, selects the matching position and
        /// refreshes the slider range.
        /// </summary>
        private void HandleUnitChanged(TroopReference troopReference)
        {
            List<UITextMeshDropdown.Option> options = FieldDrawerUtils.GetTroopUpgradeDropdownOptions(_factionLookup,
                _clientSettings, troopReference, _enumLocalizer, out _troopUpgrades, out int upgradeTypeIndex);
            _upgradeDropdown.SetDropdownOptions(options);
            _upgradeDropdown.DropdownValue = upgradeTypeIndex;
            // Disabled when no upgrades are offered for this unit.
            _upgradeDropdown.Interactable = _container.IsActive && options.Count > 0;

            UpdateTroopSizeSlider(troopReference);
        }

        /// <summary>
        /// Sets the slider range to 0 through the current maximum and shows the stored size; does
        /// nothing when no slider exists.
        /// </summary>
        private void UpdateTroopSizeSlider(TroopReference troopReference)
        {
            if (_sizeSlider == null)
            {
                return;
            }

            _sizeSlider.SliderMinValue = 0;
            _sizeSlider.SliderMaxValue = GetTroopMaxSize(troopReference);
            _sizeSlider.SliderValue = troopReference.Size;
        }

        /// <summary>
        /// Reads the unit's MaxTroopSize; a missing unit counts as 1. With the client setting on,
        /// it is multiplied by the config value, with 1.5 passed as the default. Example: 40 times
        /// 1.5 gives 60; a missing unit gives 1.5, which rounds to 2.
        /// </summary>
        private int GetTroopMaxSize(TroopReference troopReference)
        {
            IUnitDefinition unit = _factionLookup.GetUnit(troopReference);

            float max = unit?.Stats.MaxTroopSize.GetValue() ?? 1;
            if (_clientSettings.AllowLargerStackSizesInLevelEditor)
            {
                max *= _gameConfig.GetValue<float>("mapEditor.largeStackSizeMultiplier", 1.5f);
            }

            return Mathf.RoundToInt(max);
        }

        /// <summary>
        /// Enables or disables every control together when the container's active state changes.
        /// </summary>
        private void HandleContainerActiveChanged(bool isActive)
        {
            _factionDropdown.Interactable = isActive;
            _unitDropdown.Interactable = isActive;
            _upgradeDropdown.Interactable = isActive;
            if (_sizeSlider != null)
            {
                _sizeSlider.Interactable = isActive;
            }
        }

        /// <summary>
        /// The slider sits outside the row, so it is shown or hidden on its own.
        /// </summary>
        public void Refresh(bool shouldShow)
        {
            _layoutParent.Active = shouldShow;
            if (_sizeSlider != null)
            {
                _sizeSlider.Active = shouldShow;
            }
        }

        /// <summary>
        /// Each dropdown's callback is cleared before it goes back to the pool, so a reused
        /// dropdown no longer writes into this reference; the slider and row are destroyed
        /// directly.
        /// </summary>
        public void Destroy()
        {
            _container.OnActiveChanged -= HandleContainerActiveChanged;

            if (_factionDropdown != null)
            {
                _factionDropdown.OnDropdownValueChanged = null;
                _fieldDrawerPool.DespawnTextMeshDropdown(_factionDropdown);
                _factionDropdown = null;
            }

            if (_unitDropdown != null)
            {
                _unitDropdown.OnDropdownValueChanged = null;
                _fieldDrawerPool.DespawnTextMeshDropdown(_unitDropdown);
                _unitDropdown = null;
            }

            if (_upgradeDropdown != null)
            {
                _upgradeDropdown.OnDropdownValueChanged = null;
                _fieldDrawerPool.DespawnTextMeshDropdown(_upgradeDropdown);
                _upgradeDropdown = null;
            }

            if (_sizeSlider != null)
            {
                _sizeSlider.OnSliderValueChanged = null;
                _sizeSlider.Destroy();
                _sizeSlider = null;
            }

            _layoutParent.Destroy();
            _layoutParent = null;
        }
    }
}
