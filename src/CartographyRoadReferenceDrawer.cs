/*
 * Shows a CartographyRoadReference field as a dropdown of road brush indices and saves the choice
 * as the reference's byte value. The labels come from fixed localization keys per index, with an
 * optional tooltip for each. SetContainer must be called before Create, and Destroy assumes Create
 * built the dropdown.
 */
using System.Collections.Generic;
using Fennelia.Cartography;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor {
    [FieldDrawer(typeof(CartographyRoadReference))]
    [Preserve]
    public class CartographyRoadReferenceDrawer : IFieldDrawer {
        private readonly ILocalizationHandler _localizationHandler;
        private readonly ICartographyManifest _cartographyManifest;
        private readonly ILevelEditorFacade _facade;
        private IFieldContainer _container;
        private IUITextMeshDropdown _dropdown;

        public CartographyRoadReferenceDrawer(ILocalizationHandler localizationHandler, ICartographyManifest cartographyManifest, ILevelEditorFacade facade) {
            _localizationHandler = localizationHandler;
            _cartographyManifest = cartographyManifest;
            _facade = facade;
        }

        public void SetContainer(IFieldContainer container) {
            _container = container;
        }

        public void Create(IMenuFactoryCollection menuFactory) {
            CartographyRoadReference reference = (CartographyRoadReference) _container.GetValue();

            List<UITextMeshDropdown.Option> options = new List<UITextMeshDropdown.Option>();

            int defaultValue = 0;
            // Inclusive loop: roadBrushesCount + 1 entries. A count of 4 gives indices 0 to 4,
            // matching dropdown positions one to one.
            for (int i = 0; i <= _cartographyManifest.roadBrushesCount; i++) {
                string label = $"LevelEditor/Roads/{i}";
                options.Add(new UITextMeshDropdown.Option(_localizationHandler.GetText(label), _localizationHandler.TryGetText(label + "/Tooltip", string.Empty)));

                // With no match, for example a stored byte above the count, option 0 stays
                // selected.
                if (reference.value == (byte) i)
                    defaultValue = i;
            }

            // The lambda stores the picked position as a byte in the captured reference and hands
            // it to the container.
            _dropdown = menuFactory.CreateTextMeshDropdown(_container.Parent, _container.LocalizedName, _container.LocalizedTooltip, options, defaultValue,
                x => {
                    reference.value = (byte) x;
                    _container.SetValue(reference);
                });
            _dropdown.Interactable = _container.IsActive;
            _container.OnActiveChanged += HandleContainerActiveChanged;
        }

        private void HandleContainerActiveChanged(bool isActive) {
            if (_dropdown != null)
                _dropdown.Interactable = isActive;
        }

        public void Refresh(bool shouldShow) {
            if (_dropdown != null)
                _dropdown.Active = shouldShow;
        }

        /// <summary>
        /// Removes the active-state handler and the value callback before destroying the dropdown
        /// and dropping the reference.
        /// </summary>
        public void Destroy() {
            _container.OnActiveChanged -= HandleContainerActiveChanged;
            _dropdown.OnDropdownValueChanged = null;
            _dropdown.Destroy();
            _dropdown = null;
        }
    }
}
