/*
 * Implements the menu factory by creating every element through UIElementBuilder and recording it
 * in _created, so that Clear can destroy everything it built. Each method names the new object
 * after its kind and label and sets its text and tooltip. It sets the starting value through a
 * no-notify setter and then attaches the callback, so the callback never sees the starting value.
 * Elements are only tracked here, and an element destroyed elsewhere stays in the list until Clear
 * skips it.
 */
namespace SongsOfConquest.Client.Menu.ListMenu
{
    using System;
    using System.Collections.Generic;
    using SongsOfConquest.Client.Menu.Utils;
    using SongsOfConquest.Client.UI;
    using UnityEngine;

    /// <summary>
    /// Builds each element as a new GameObject under the parent and wires the callback to the
    /// element's change event; the callback is not called for the starting value.
    /// </summary>
    public class MenuFactoryCollection : IConcreteMenuFactoryCollection
    {
        private readonly MenuFactoryCollectionSettings _settings;
        private readonly List<UITransform> _created = new List<UITransform>();

        public MenuFactoryCollection(MenuFactoryCollectionSettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// The vertical and horizontal layouts create the same element type and differ only in
        /// their object name.
        /// </summary>
        public IUITransform CreateVerticalLayout(IUITransform parent, float spacing = 0f)
        {
            return Create<UITransform>("VerticalLayout", parent);
        }

        public IUITransform CreateHorizontalLayout(IUITransform parent, float spacing = 0f)
        {
            return Create<UITransform>("HorizontalLayout", parent);
        }

        public IUITextMesh CreateTextMesh(IUITransform parent, string text)
        {
            var textMesh = Create<UITextMesh>("Text", parent);
            textMesh.Text = text;
            return textMesh;
        }

        /// <summary>
        /// If the callback is null, adding it leaves the click event as it was, so the button does
        /// nothing.
        /// </summary>
        public IUIButton CreateButton(IUITransform parent, string text, string tooltip, Action callback, MenuColor color = MenuColor.Default)
        {
            var button = Create<UIButton>("Button: " + text, parent);
            button.Text = text;
            button.SetTooltip(tooltip);
            button.OnClicked += callback;
            return button;
        }

        public IUIToggle CreateToggle(IUITransform parent, string text, string tooltip, bool value, Action<bool> callback)
        {
            var toggle = Create<UIToggle>("Toggle: " + text, parent);
            toggle.Text = text;
            toggle.SetTooltip(tooltip);
            toggle.SetToggleWithoutNotify(value);
            // Unlike the button, a null callback is checked here. The handler reads ToggleValue
            // after the change has happened.
            if (callback != null)
            {
                toggle.OnToggleValueChanged += () => callback(toggle.ToggleValue);
            }

            return toggle;
        }

        public IUISlider CreateSlider(IUITransform parent, string text, string tooltip, float value, float minValue, float maxValue, Action<float> callback)
        {
            var slider = Create<UISlider>("Slider: " + text, parent);
            slider.Text = text;
            slider.SetTooltip(tooltip);
            slider.SliderMinValue = minValue;
            slider.SliderMaxValue = maxValue;
            slider.SetValueWithoutNotify(value);
            if (callback != null)
            {
                // The event passes the slider itself, and the callback is given its SliderValue.
                slider.OnSliderValueChanged += x => callback(x.SliderValue);
            }

            return slider;
        }

        public IUITextMeshDropdown CreateTextMeshDropdown(IUITransform parent, string text, string tooltip, List<UITextMeshDropdown.Option> options, int value, Action<int> callback)
        {
            var dropdown = Create<UITextMeshDropdown>("Dropdown: " + text, parent);
            dropdown.Text = text;
            dropdown.SetTooltip(tooltip);
            // Value is an index into options, so the options are set before the value.
            dropdown.SetDropdownOptions(options);
            dropdown.SetValueWithoutNotify(value);
            if (callback != null)
            {
                dropdown.OnDropdownValueChanged += () => callback(dropdown.DropdownValue);
            }

            return dropdown;
        }

        public IUITextMeshInputField CreateTextMeshInputField(IUITransform parent, string text, string tooltip, string value, Action<IUITextMeshInputField> callback)
        {
            var inputField = Create<UITextMeshInputField>("InputField: " + text, parent);
            // Only the input field gets a LayoutElement component added here.
            inputField.gameObject.AddComponent<UnityEngine.UI.LayoutElement>();
            inputField.Text = text;
            inputField.SetTooltip(tooltip);
            inputField.SetTextWithoutNotify(value);
            if (callback != null)
            {
                // The callback receives the input field itself, not its text.
                inputField.OnInputFieldChanged += callback;
            }

            return inputField;
        }

        public IUITransform CreateDivider(IUITransform parent, float height = 16f)
        {
            var divider = Create<UITransform>("Divider", parent);
            // A gap of width 0 and the given height, 16 by default.
            divider.Size = new Vector2(0f, height);
            return divider;
        }

        public IUIListView CreateListView(IUITransform parent)
        {
            return Create<UIListView>("ListView", parent);
        }

        public void Clear()
        {
            foreach (var element in _created)
            {
                // A Unity object destroyed elsewhere compares equal to null and is skipped.
                if (element != null)
                {
                    element.Destroy();
                }
            }

            // Emptying the list means a second Clear destroys nothing.
            _created.Clear();
        }

        /// <summary>
        /// Every element is built through this method, so Clear can find all of them.
        /// </summary>
        private T Create<T>(string name, IUITransform parent) where T : UITransform
        {
            var element = UIElementBuilder.Create<T>(name, parent);
            _created.Add(element);
            return element;
        }
    }
}
