/*
 * Builds toolbar controls at runtime by instantiating prefabs taken from its Settings and
 * attaching each one under the single configured Parent. Image buttons get one of three sprites
 * chosen by the ButtonImage value. Buttons and dropdowns can both get a tooltip whose text is
 * looked up through the localization handler. Each control is returned as its interface type, so
 * callers wire up clicks or value changes themselves.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Client.UI;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Client.Menu.Tooltip;
using UnityEngine.Serialization;

namespace SongsOfConquest.LevelEditor
{
    public class DynamicToolbarUIDrawer : IDynamicToolbarUIDrawer
    {
        /// <summary>
        /// Prefabs, sprites and the parent come from this serializable block, which the installer
        /// binds only for injection into this drawer.
        /// </summary>
        [Serializable]
        public class Settings
        {
            [Header("General")]
            public UITransform Parent;

            [Header("Prefabs")]
            public UIButton ImageButtonPrefab;
            public UITextMeshDropdown DropdownPrefab;

            [Header("Button Sprites")]
            public Sprite PencilSprite;
            public Sprite EraserSprite;
            public Sprite PipetteSprite;
        }

        public enum ButtonImage
        {
            Pencil,
            Eraser,
            Pipette
        }

        private Settings _settings;
        private ILocalizationHandler _localizationHandler;

        public DynamicToolbarUIDrawer(Settings settings, ILocalizationHandler localizationHandler)
        {
            _settings = settings;
            _localizationHandler = localizationHandler;
        }

        public IUIButton AddImageButton(ButtonImage image, string tooltipKey)
        {
            var button = _settings.ImageButtonPrefab.Instantiate().GetComponent<UIButton>();
            button.Active = true;
            button.Parent = _settings.Parent;
            
            // Takes the first Image whose GameObject is not the button's own, which skips an Image
            // on the button root and uses a child icon. First throws InvalidOperationException if
            // the prefab has no such child Image.
            var buttonImage = button.GetComponentsInChildren<Image>().First(x => x.gameObject != button.gameObject);
            switch (image)
            {
                case ButtonImage.Pencil:
                    buttonImage.sprite = _settings.PencilSprite;
                    break;
                case ButtonImage.Eraser:
                    buttonImage.sprite = _settings.EraserSprite;
                    break;
                case ButtonImage.Pipette:
                    buttonImage.sprite = _settings.PipetteSprite;
                    break;
                default:
                    // Any value other than the three named members, such as an enum cast from the
                    // integer 3, ends in this exception instead of returning a button.
                    throw new ArgumentOutOfRangeException(nameof(image), image, null);
            }

            // A null or empty key leaves the tooltip unset instead of looking up an empty
            // localization key.
            if (!string.IsNullOrEmpty(tooltipKey))
            {
                button.Tooltip = new TooltipDescription(_localizationHandler.GetText(tooltipKey));
            }

            return button;
        }

        public IUITextMeshDropdown AddTextMeshDropdown(string tooltipKey, List<UITextMeshDropdown.Option> options, int indexValue)
        {
            var dropdown = _settings.DropdownPrefab.Instantiate().GetComponent<UITextMeshDropdown>();
            dropdown.Active = true;
            dropdown.Parent = _settings.Parent;

            // Same tooltip rule as for buttons: nothing is assigned when no key is given.
            if (!string.IsNullOrEmpty(tooltipKey))
            {
                dropdown.Tooltip = new TooltipDescription(_localizationHandler.GetText(tooltipKey));
            }
            
            // Options are set before the value so that indexValue refers to this new list. For
            // example, indexValue 2 selects the third option passed in.
            dropdown.SetDropdownOptions(options);
            dropdown.DropdownValue = indexValue;
            
            return dropdown;
        }
    }
}
