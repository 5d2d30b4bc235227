/*
 * Shows a CartographyDecorationReference field as a dropdown of decoration brush indices and
 * stores the selected index in the reference's byte value. Option labels are localization keys
 * that include the facade's current context, so the same index can read differently in each
 * context. SetContainer must come before Create, and Destroy expects Create to have built the
 * dropdown.
 */
using System.Collections.Generic;
using Fennelia.Cartography;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor {
    [FieldDrawer(typeof(CartographyDecorationReference))]
    [Preserve]
    public class CartographyDecorationReferenceDrawer : IFieldDrawer {
        private readonly ILocalizationHandler _localizationHandler;
        private readonly ICartographyManifest _cartographyManifest;
        private readonly ILevelEditorFacade _facade;
        private IFieldContainer _container;
        private IUITextMeshDropdown _dropdown;

        public CartographyDecorationReferenceDrawer(ILocalizationHandler localizationHandler, ICartographyManifest cartographyManifest, ILevelEditorFacade facade) {
            _localizationHandler = localizationHandler;
            _cartographyManifest = cartographyManifest;
            _facade = facade;
        }

        public void SetContainer(IFieldContainer container) {
            _container = container;
        }

        public void Create(IMenuFactoryCollection menuFactory) {
            CartographyDecorationReference reference = (CartographyDecorationReference) _container.GetValue();

            List<UITextMeshDropdown.Option> options = new List<UITextMeshDropdown.Option>();

            int defaultValue = 0;
            // The bound is inclusive, so there are decorationBrushesCount + 1 options. For
            // example, a count of 3 gives options 0, 1, 2 and 3, and the dropdown index equals the
            // brush index.
            for (int i = 0; i <= _cartographyManifest.decorationBrushesCount; i++) {
                string label = $"LevelEditor/Decorations/{_facade.CurrentContext}/{i}";
                options.Add(new UITextMeshDropdown.Option(_localizationHandler.GetText(label), _localizationHandler.TryGetText(label + "/Tooltip", string.Empty)));

                // If the stored byte matches no index in range, the selection falls back to option
                // 0.
                if (reference.value == (byte) i)
                    defaultValue = i;
            }

            // The callback writes the picked index, cast to byte, into the reference read in
            // Create and passes it back to the container.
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
        /// Unsubscribes and clears the callback before destroying the dropdown, so no handler runs
        /// against a destroyed control.
        /// </summary>
        public void Destroy() {
            _container.OnActiveChanged -= HandleContainerActiveChanged;
            _dropdown.OnDropdownValueChanged = null;
            _dropdown.Destroy();
            _dropdown = null;
        }
    }
}
