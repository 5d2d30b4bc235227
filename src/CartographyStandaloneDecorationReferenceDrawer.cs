/*
 * Shows a CartographyStandaloneDecorationReference field as a dropdown of standalone decoration
 * brush indices and stores the selection as a byte. The labels use keys with no context part, each
 * with an optional tooltip key. Create reads the container set by SetContainer, and Destroy needs
 * the dropdown Create produced.
 */
using System.Collections.Generic;
using Fennelia.Cartography;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor {
    [FieldDrawer(typeof(CartographyStandaloneDecorationReference))]
    [Preserve]
    public class CartographyStandaloneDecorationReferenceDrawer : IFieldDrawer {
        private readonly ILocalizationHandler _localizationHandler;
        private readonly ICartographyManifest _cartographyManifest;
        private IFieldContainer _container;
        private IUITextMeshDropdown _dropdown;

        public CartographyStandaloneDecorationReferenceDrawer(ILocalizationHandler localizationHandler, ICartographyManifest cartographyManifest) {
            _localizationHandler = localizationHandler;
            _cartographyManifest = cartographyManifest;
        }

        public void SetContainer(IFieldContainer container) {
            _container = container; }

        public void Create(IMenuFactoryCollection menuFactory) {
            CartographyStandaloneDecorationReference reference = (CartographyStandaloneDecorationReference) _container.GetValue();

            List<UITextMeshDropdown.Option> options = new List<UITextMeshDropdown.Option>();

            int defaultValue = 0;
            // The loop runs from 0 up to and including standaloneDecorationBrushesCount, so a
            // count of 1 gives two options: 0 and 1.
            for (int i = 0; i <= _cartographyManifest.standaloneDecorationBrushesCount; i++) {
                string label = $"LevelEditor/StandaloneDecorations/{i}";
                options.Add(new UITextMeshDropdown.Option(_localizationHandler.GetText(label), _localizationHandler.TryGetText(label + "/Tooltip", string.Empty)));

                // A stored byte that matches none of these indices leaves the first option
                // selected.
                if (reference.value == (byte) i)
                    defaultValue = i;
            }

            // The picked index is narrowed to byte, assigned to the captured reference, and sent
            // back through the container.
            _dropdown = menuFactory.CreateTextMeshDropdown(_container.Parent, _container.LocalizedName, _container.LocalizedTooltip, options, defaultValue,
                x => {
                    reference.value = (byte) x;
                    _container.SetValue(reference);
                });
            _dropdown.Interactable = _container.IsActive;
            _container.OnActiveChanged += HandleContainerActiveChanged;
        }
        
        private void HandleContainerActiveChanged(bool isActive) {
            if(_dropdown != null)
                _dropdown.Interactable = isActive;
        }
        
        public void Refresh(bool shouldShow) {
            if(_dropdown != null)
                _dropdown.Active = shouldShow;
        }

        /// <summary>
        /// Unhooks the container event and the dropdown callback before destroying the control.
        /// </summary>
        public void Destroy() {
            _container.OnActiveChanged -= HandleContainerActiveChanged;
            _dropdown.OnDropdownValueChanged = null;
            _dropdown.Destroy();
            _dropdown = null;
        }
    }
}
