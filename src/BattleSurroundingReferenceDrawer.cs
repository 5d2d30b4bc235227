/*
 * Draws a dropdown for a BattleSurroundingReference field. Create reads the stored reference and
 * asks FieldDrawerUtils for the option list, a parallel array of references and the starting
 * index. It then builds the dropdown directly under the container's parent. Choosing option n
 * stores _commanderMap[n] in the container. Interactability follows the container's active flag,
 * and Destroy unsubscribes and clears the callback before destroying the dropdown.
 */
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Narrative;
using Zenject;
using UnityEngine;
using UnityEngine.Scripting;
using SongsOfConquest.Client.UI;

namespace SongsOfConquest.LevelEditor
{
    [Preserve]
    [FieldDrawer(typeof(BattleSurroundingReference))]
    public class BattleSurroundingReferenceDrawer : IFieldDrawer
    {
        private readonly ILocalizationHandler _localizationHandler;
        private readonly IBattleSurroundingLookup _lookup;
        private IFieldContainer _container;
        private IUITextMeshDropdown _dropdown;
        /// <summary>
        /// Filled through the out parameter in Create, with entry i as the reference for dropdown
        /// option i.
        /// </summary>
        private BattleSurroundingReference[] _commanderMap;

        public BattleSurroundingReferenceDrawer(ILocalizationHandler localizationHandler, IBattleSurroundingLookup lookup)
        {
            _localizationHandler = localizationHandler;
            _lookup = lookup;
        }

        public void SetContainer(IFieldContainer container)
        {
            _container = container;
        }

        public void Create(IMenuFactoryCollection menuFactory)
        {
            var battleSurroundingReference = (BattleSurroundingReference)_container.GetValue();
            // The current identifier lets the helper work out startingIndex. The container is
            // passed in as well.
            var options = FieldDrawerUtils.GetBattleSurroundingDropdownOptions(_lookup, _localizationHandler, battleSurroundingReference.identifier, out _commanderMap, out var startingIndex, _container);

            _dropdown = menuFactory.CreateTextMeshDropdown(
                _container.Parent,
                _container.LocalizedName,
                _localizationHandler.GetText("LevelEditor/BattleSurroundingReferenceDrawer/Commander/Tooltip"),
                options,
                startingIndex,
                HandleDropdownChanged);

            _dropdown.Interactable = _container.IsActive;

            _container.OnActiveChanged += HandleContainerActiveChanged;
        }
        
        private void HandleContainerActiveChanged(bool isActive)
        {
            if (_dropdown != null)
                _dropdown.Interactable = isActive;
        }
        
        private void HandleDropdownChanged(int newIndex)
        {
            // newIndex is a dropdown option index, which is valid in the parallel _commanderMap.
            _container.SetValue(_commanderMap[newIndex]);
        }

        public void Refresh(bool shouldShow)
        {
            // This has no effect until Create has built the dropdown.
            if (_dropdown != null)
                _dropdown.Active = shouldShow;
        }
        
        public void Destroy()
        {
            _container.OnActiveChanged -= HandleContainerActiveChanged;
            // Clearing the callback first means nothing raised during teardown reaches
            // HandleDropdownChanged.
            _dropdown.OnDropdownValueChanged = null;
            _dropdown.Destroy();
            _dropdown = null;
        }
    }
}
