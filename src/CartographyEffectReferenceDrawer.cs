/*
 * Shows a CartographyEffectReference field as a dropdown of effect brush indices and stores the
 * chosen index in the reference's byte value. Unlike the decoration drawer, its label keys do not
 * depend on the editor context. SetContainer must run before Create, and Destroy expects the
 * dropdown that Create made.
 */
using System.Collections.Generic;
using Fennelia.Cartography;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor {
    [FieldDrawer(typeof(CartographyEffectReference))]
    [Preserve]
    public class CartographyEffectReferenceDrawer : IFieldDrawer {
        private readonly ILocalizationHandler _localizationHandler;
        private readonly ICartographyManifest _cartographyManifest;
        private IFieldContainer _container;
        private IUITextMeshDropdown _dropdown;

        public CartographyEffectReferenceDrawer(ILocalizationHandler localizationHandler, ICartographyManifest cartographyManifest) {
            _localizationHandler = localizationHandler;
            _cartographyManifest = cartographyManifest;
        }

        public void SetContainer(IFieldContainer container) {
            _container = container; }

        public void Create(IMenuFactoryCollection menuFactory) {
            CartographyEffectReference reference = (CartographyEffectReference) _container.GetValue();

            List<UITextMeshDropdown.Option> options = new List<UITextMeshDropdown.Option>();

            int defaultValue = 0;
            // The bound is inclusive, giving effectBrushCount + 1 options. A count of 2 yields
            // indices 0, 1 and 2, and the dropdown index equals the effect index.
            for (int i = 0; i <= _cartographyManifest.effectBrushCount; i++) {
                string label = $"LevelEditor/Effects/{i}";
                options.Add(new UITextMeshDropdown.Option(_localizationHandler.GetText(label), _localizationHandler.TryGetText(label + "/Tooltip", string.Empty)));

                // A stored value outside the listed range leaves option 0 selected.
                if (reference.value == (byte) i)
                    defaultValue = i;
            }

            // Each selection is cast to byte, written into the reference read at creation, and
            // pushed back through SetValue.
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
        /// Detaches from the container and the dropdown's callback before destroying, so late
        /// events reach nothing.
        /// </summary>
        public void Destroy() {
            _container.OnActiveChanged -= HandleContainerActiveChanged;
            _dropdown.OnDropdownValueChanged = null;
            _dropdown.Destroy();
            _dropdown = null;
        }
    }
}
