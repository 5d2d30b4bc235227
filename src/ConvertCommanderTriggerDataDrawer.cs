/*
 * Edits a ConvertCommanderTriggerData through four dropdowns: conversion type, source commander,
 * target commander and special effect. SetContainer must run before Create. Create reads the
 * current value, builds the dropdowns under the container's parent, subscribes to the container's
 * active changes and applies visibility once. Each dropdown callback writes one field of the
 * trigger data it was given and stores that object back through SetValue. Refresh shows or hides
 * all four and shows ConvertFrom only for some conversion types; Destroy releases everything
 * Create built.
 */
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Localization;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(ConvertCommanderTriggerData))]
    [Preserve]
    public class ConvertCommanderTriggerDataDrawer : IFieldDrawer
    {
        private ILocalizationHandler _localizationHandler;
        private IWielderLookup _wielderLookup;
        private IEnumLocalizer _enumLocalizer;
        
        /// <summary>
        /// SetContainer sets _container; the four dropdown fields stay null until Create, which is
        /// why the active handler and Refresh check each one for null.
        /// </summary>
        private IFieldContainer _container;
        private IUITextMeshDropdown _convertToDropdown;
        private IUITextMeshDropdown _typeDropdown;
        private IUITextMeshDropdown _convertFromDropdown;
        private IUITextMeshDropdown _specialEffectDropdown;

        public ConvertCommanderTriggerDataDrawer(ILocalizationHandler localizationHandler, IWielderLookup wielderLookup, IEnumLocalizer enumLocalizer)
        {
            _localizationHandler = localizationHandler;
            _wielderLookup = wielderLookup;
            _enumLocalizer = enumLocalizer;
        }

        public void SetContainer(IFieldContainer container)
        {
            _container = container;
        }
        
        public void Create(IMenuFactoryCollection menuFactory)
        {
            // The cast assumes the container holds ConvertCommanderTriggerData; this value is
            // passed to every Draw method and captured by their callbacks.
            ConvertCommanderTriggerData triggerData = (ConvertCommanderTriggerData)_container.GetValue();

            // The dropdowns are created under the same parent in this order: type, source, target,
            // special effect.
            DrawTypeEnum(menuFactory, _container, triggerData);
            DrawConvertFrom(menuFactory, _container, triggerData);
            DrawConvertTo(menuFactory, _container, triggerData);
            DrawSpecialEffectEnum(menuFactory, _container, triggerData);
            
            _container.OnActiveChanged += HandleContainerActiveChanged;

            // Calling Refresh here applies the type rule for the ConvertFrom dropdown at once,
            // instead of leaving it visible whatever the type.
            Refresh(true);
        }

        private void HandleContainerActiveChanged(bool isActive)
        {
            // A disabled container makes all four dropdowns non-interactive; the null checks cover
            // a change that arrives before Create.
            if (_typeDropdown != null)
            {
                _typeDropdown.Interactable = isActive;
            }
            
            if (_convertToDropdown != null)
            {
                _convertToDropdown.Interactable = isActive;
            }
            
            if (_convertFromDropdown != null)
            {
                _convertFromDropdown.Interactable = isActive;
            }
            
            if (_specialEffectDropdown != null)
            {
                _specialEffectDropdown.Interactable = isActive;
            }
        }

        public void Refresh(bool shouldShow)
        {
            if (_typeDropdown != null)
            {
                _typeDropdown.Active = shouldShow;
            }
            
            if (_convertToDropdown != null)
            {
                _convertToDropdown.Active = shouldShow;
            }
            
            if (_specialEffectDropdown != null)
            {
                _specialEffectDropdown.Active = shouldShow;
            }
            
            // ConvertFrom is shown only when shouldShow is true and the stored Type is Troops,
            // Commanders or Structures. Any other type, or shouldShow false, hides it. Type is
            // read from the container on every call, so visibility follows whatever value is
            // stored when Refresh runs.
            if (_convertFromDropdown != null)
            {
                bool isConvert = shouldShow;
                
                if (isConvert)
                {
                    ConvertCommanderType type = ((ConvertCommanderTriggerData)_container.GetValue()).Type;
                    switch (type)
                    {
                        case (ConvertCommanderType.Troops):
                        case (ConvertCommanderType.Commanders):
                        case (ConvertCommanderType.Structures):
                            isConvert = true;;
                        break;
                        default:
                            isConvert = false;
                        break;
                    }
                }
                _convertFromDropdown.Active = isConvert;
            }
        }

        public void Destroy()
        {
            // Destroy expects Create to have run, since it uses all four dropdowns without null
            // checks. Each callback is cleared before its dropdown is destroyed, and each field is
            // nulled so later Refresh or handler calls do nothing.
            _container.OnActiveChanged -= HandleContainerActiveChanged;
            
            _typeDropdown.OnDropdownValueChanged = null;
            _typeDropdown.Destroy();
            _typeDropdown = null;
            
            _convertToDropdown.OnDropdownValueChanged = null;
            _convertToDropdown.Destroy();
            _convertToDropdown = null;
            
            _convertFromDropdown.OnDropdownValueChanged = null;
            _convertFromDropdown.Destroy();
            _convertFromDropdown = null;
            
            _specialEffectDropdown.OnDropdownValueChanged = null;
            _specialEffectDropdown.Destroy();
            _specialEffectDropdown = null;
        }

        private void DrawTypeEnum(IMenuFactoryCollection menuFactory, IFieldContainer container, ConvertCommanderTriggerData triggerData)
        {
            _typeDropdown = menuFactory.CreateTextMeshDropdown(container.Parent,
                _localizationHandler.GetText("LevelEditor/ConvertCommanderTriggerDataDrawer/Type"),
                _localizationHandler.GetText("LevelEditor/ConvertCommanderTriggerDataDrawer/Type/Tooltip"),
                FieldDrawerUtils.GetEnumDropdownOptions<ConvertCommanderType>(triggerData.Type, out int dropdownIndex, _enumLocalizer), dropdownIndex, 
                x =>
                {
                    // Option index x is cast straight to ConvertCommanderType, so option x is read
                    // as the member whose numeric value is x.
                    triggerData.Type = (ConvertCommanderType)x;
                    container.SetValue(triggerData);
                });
            // The starting interactivity comes from the container; later changes arrive through
            // HandleContainerActiveChanged.
            _typeDropdown.Interactable = container.IsActive;
        }
        
        private void DrawSpecialEffectEnum(IMenuFactoryCollection menuFactory, IFieldContainer container, ConvertCommanderTriggerData triggerData)
        {
            _specialEffectDropdown = menuFactory.CreateTextMeshDropdown(container.Parent,
                _localizationHandler.GetText("LevelEditor/SpecialEffectTriggerData/Type"),
                _localizationHandler.GetText("LevelEditor/SpecialEffectTriggerData/Type/Tooltip"),
                FieldDrawerUtils.GetEnumDropdownOptions<AdventureSpecialEffectType>(triggerData.SpecialEffect, out int dropdownIndex, _enumLocalizer), dropdownIndex, 
                x =>
                {
                    // This uses the same index-to-enum cast as the type dropdown, here for
                    // AdventureSpecialEffectType.
                    triggerData.SpecialEffect = (AdventureSpecialEffectType)x;
                    container.SetValue(triggerData);
                });
            _specialEffectDropdown.Interactable = container.IsActive;
        }

        private void DrawConvertFrom(IMenuFactoryCollection menuFactory, IFieldContainer container, ConvertCommanderTriggerData triggerData)
        {
            _convertFromDropdown = menuFactory.CreateTextMeshDropdown(container.Parent,
                _localizationHandler.GetText("LevelEditor/ConvertCommanderTriggerDataDrawer/ConvertFrom"),
                _localizationHandler.GetText("LevelEditor/ConvertCommanderTriggerDataDrawer/ConvertFrom/Tooltip"),
                FieldDrawerUtils.GetWielderDropdownOptions(_wielderLookup, _localizationHandler, triggerData.ConvertFrom, out CommanderReference[] commanderMap, out int commanderIndex, container),
                commanderIndex, x =>
                {
                    triggerData.ConvertFrom = commanderMap[x];
                    container.SetValue(triggerData);
                });
            _convertFromDropdown.Interactable = container.IsActive;
        }
        
        private void DrawConvertTo(IMenuFactoryCollection menuFactory, IFieldContainer container, ConvertCommanderTriggerData triggerData)
        {
            _convertToDropdown = menuFactory.CreateTextMeshDropdown(container.Parent,
                _localizationHandler.GetText("LevelEditor/ConvertCommanderTriggerDataDrawer/ConvertTo"),
                _localizationHandler.GetText("LevelEditor/ConvertCommanderTriggerDataDrawer/ConvertTo/Tooltip"),
                FieldDrawerUtils.GetWielderDropdownOptions(_wielderLookup, _localizationHandler, triggerData.ConvertTo, out CommanderReference[] commanderMap, out int commanderIndex, container),
                commanderIndex, x =>
                {
                    triggerData.ConvertTo = commanderMap[x];
                    container.SetValue(triggerData);
                });
            _convertToDropdown.Interactable = container.IsActive;
        }
    }
}
