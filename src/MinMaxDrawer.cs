/*
 * Draws a MinMax (integer) or MinMaxFloat field as a title line followed by a horizontal row with
 * a Min and a Max text input. Create chooses the integer or float path by the container's value
 * type. Each path reads the value once, and both input callbacks mutate that shared value and
 * store it through the container. When storing one bound leaves the other bound different, the
 * other field's text is rewritten to show what was stored. Refresh shows or hides the inputs and
 * title, the active-changed handler sets whether the inputs accept edits, and Destroy tears
 * everything down.
 */
using System;
using System.Globalization;
using Fennelia.Utilities;
using SongsOfConquest.Common.Localization;
using UnityEngine.Scripting;
using SongsOfConquest.Client.Menu.Tooltip;
using SongsOfConquest.Client;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(MinMax))]
    [FieldDrawer(typeof(MinMaxFloat))]
    [Preserve]
    public class MinMaxDrawer : IFieldDrawer
    {
        private readonly ILocalizationHandler _localizationHandler;

        private IFieldContainer _container;

        private IUITextMesh _titleText;

        private IUITransform _layoutParent;

        private IUITextMeshInputField _minField;
        private IUITextMeshInputField _maxField;

        [Preserve]
        public MinMaxDrawer(ILocalizationHandler localizationHandler)
        {
            _localizationHandler = localizationHandler;
        }

        public void SetContainer(IFieldContainer container)
        {
            _container = container;
        }

        public void Create(IMenuFactoryCollection menuFactory)
        {
            _titleText = menuFactory.CreateTextMesh(_container.Parent, _container.LocalizedName);
            _titleText.Tooltip = new TooltipDescription(_container.LocalizedTooltip);
            // The row is created under the same parent as the title, not inside it.
            _layoutParent = menuFactory.CreateHorizontalLayout(_container.Parent, 80f);

            // A value type that is neither MinMax nor MinMaxFloat gets the title and an empty row
            // but no input fields.
            if (_container.ValueType == typeof(MinMax))
                DrawMinMax(menuFactory, _container, _layoutParent);
            else if (_container.ValueType == typeof(MinMaxFloat))
                DrawMinMaxFloat(menuFactory, _container, _layoutParent);

            _container.OnActiveChanged += HandleContainerActiveChanged;
        }

        private void HandleContainerActiveChanged(bool isActive)
        {
            if (_minField != null)
                _minField.Interactable = isActive;
            if (_maxField != null)
                _maxField.Interactable = isActive;
        }

        public void Refresh(bool shouldShow)
        {
            if (_minField != null)
                _minField.Active = shouldShow;
            if (_maxField != null)
                _maxField.Active = shouldShow;
            if (_titleText != null)
                _titleText.Active = shouldShow;
        }

        public void Destroy()
        {
            // Destroy expects both input fields to exist, so it relies on Create having taken one
            // of the two value-type paths.
            _container.OnActiveChanged -= HandleContainerActiveChanged;
            _minField.OnInputFieldChanged = null;
            _minField.Destroy();
            _minField = null;
            _maxField.OnInputFieldChanged = null;
            _maxField.Destroy();
            _maxField = null;
            _layoutParent.Destroy();
            _layoutParent = null;
            _titleText.Destroy();
            _titleText = null;
        }

        private void DrawMinMax(IMenuFactoryCollection menuFactory, IFieldContainer container, IUITransform parent)
        {
            var minMax = (MinMax)container.GetValue();

            _minField = DrawIntInputField(menuFactory, parent, container.IsActive,
                _localizationHandler.GetText("DataTypes/MinMax/Min"), _localizationHandler.TryGetText("DataTypes/MinMax/Min/Tooltip", string.Empty),
                minMax.min, (newMin) =>
                {
                    // max is saved before the new min is assigned and stored. If max then differs,
                    // for example if it moves from 5 to 10 after a min of 10 is set, the Max
                    // field's text is rewritten to match.
                    int max = minMax.max;
                    minMax.min = newMin;
                    container.SetValue(minMax, true);

                    if (minMax.max != max && _maxField != null)
                        _maxField.InputFieldValue = minMax.max.ToString();
                });

            _maxField = DrawIntInputField(menuFactory, parent, container.IsActive,
                _localizationHandler.GetText("DataTypes/MinMax/Max"), _localizationHandler.TryGetText("DataTypes/MinMax/Max/Tooltip", string.Empty),
                minMax.max, (newMax) =>
                {
                    int min = minMax.min;
                    minMax.max = newMax;
                    container.SetValue(minMax, true);

                    // Mirror of the min case: if storing a new max changes min, the new min is
                    // copied back into the Min field.
                    if (minMax.min != min && _minField != null)
                        _minField.InputFieldValue = minMax.min.ToString();
                });
        }

        private void DrawMinMaxFloat(IMenuFactoryCollection menuFactory, IFieldContainer container, IUITransform parent)
        {
            var minMax = (MinMaxFloat)container.GetValue();

            _minField = DrawFloatInputField(menuFactory, parent, container.IsActive,
                _localizationHandler.GetText("DataTypes/MinMax/Min"), _localizationHandler.TryGetText("DataTypes/MinMax/Min/Tooltip", string.Empty),
                minMax.min, (newMin) =>
                {
                    // Same check as the integer path, comparing the float max before and after the
                    // new min is stored.
                    float max = minMax.max;
                    minMax.min = newMin;
                    container.SetValue(minMax, true);

                    if (minMax.max != max && _maxField != null)
                        _maxField.InputFieldValue = minMax.max.ToString();
                });

            _maxField = DrawFloatInputField(menuFactory, parent, container.IsActive,
                _localizationHandler.GetText("DataTypes/MinMax/Max"), _localizationHandler.TryGetText("DataTypes/MinMax/Max/Tooltip", string.Empty),
                minMax.max, (newMax) =>
                {
                    float min = minMax.min;
                    minMax.max = newMax;
                    container.SetValue(minMax, true);

                    if (minMax.min != min && _minField != null)
                        _minField.InputFieldValue = minMax.min.ToString();
                });
        }

        private IUITextMeshInputField DrawIntInputField(IMenuFactoryCollection menuFactory, IUITransform parent, bool interactable, string label, string tooltip, int value, Action<int> onValueSet)
        {
            // The initial text is the plain integer, and each edit reads the field as an int and
            // passes it to onValueSet.
            var inputField = menuFactory.CreateTextMeshInputField(parent, label, string.Empty, value.ToString(), x =>
            {
                // Any exception thrown while reading the number or running the callback is caught
                // and dropped here, so it never leaves the input event.
                try
                {
                    onValueSet.SafeInvoke(x.InputFieldValueInt);
                }
                catch (Exception)
                {

                }

            });
            inputField.Interactable = interactable;
            // Restricting input to integers keeps typed text in the form the int read expects.
            inputField.SetContentType(InputFieldContentType.IntegerNumber);
            // The tooltip is set on the field itself because the factory call receives an empty
            // tooltip.
            inputField.Tooltip = new TooltipDescription(tooltip);

            return inputField;
        }

        private IUITextMeshInputField DrawFloatInputField(IMenuFactoryCollection menuFactory, IUITransform parent, bool interactable, string label, string tooltip, float value, Action<float> onValueSet)
        {
            // The starting text uses the invariant culture, so the decimal separator is always
            // written as a period.
            var inputField = menuFactory.CreateTextMeshInputField(parent, label, string.Empty, value.ToString(CultureInfo.InvariantCulture), x =>
            {
                try
                {
                    onValueSet.SafeInvoke(x.InputFieldValueFloat);
                }
                catch (Exception)
                {

                }
            });
            inputField.Interactable = interactable;
            // The DecimalNumber content type limits typing to numeric text for the float read in
            // the callback above.
            inputField.SetContentType(InputFieldContentType.DecimalNumber);
            inputField.Tooltip = new TooltipDescription(tooltip);

            return inputField;
        }
    }
}
