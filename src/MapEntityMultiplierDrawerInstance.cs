/*
 * Draws a MapEntityMultiplier as a horizontal row with an override toggle and a value slider, and
 * pushes every change back through the field container. The slider can be used only while the
 * container is active and the override flag is on. That rule is applied at construction, in the
 * toggle callback and in the active-changed handler. Destroy removes the event subscription, tears
 * down both widgets and then destroys their layout.
 */
using SongsOfConquest.Client.Menu.Tooltip;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Client.Menu.Utils;

namespace SongsOfConquest.LevelEditor
{
    public class MapEntityMultiplierDrawerInstance
    {
        private IUITransform _layoutParent;

        private IFieldContainer _container;

        private IUIToggle _toggle;
        private IUISlider _slider;

        public MapEntityMultiplierDrawerInstance(IMenuFactoryCollection menuFactory, IFieldContainer container, ILocalizationHandler localizationHandler)
        {
            _container = container;

            // The toggle and slider callbacks both capture this one reference, change its fields
            // and store it again with SetValue.
            MapEntityMultiplier reference = (MapEntityMultiplier)container.GetValue();

            _layoutParent = menuFactory.CreateHorizontalLayout(container.Parent, 20f);

            _toggle = menuFactory.CreateToggle(_layoutParent, localizationHandler.GetText("LevelEditor/MapEntityMultiplierDrawer/OverrideDefault"), _container.LocalizedTooltip, reference.overrideDefaultValue, (value) =>
            {
                reference.overrideDefaultValue = value;
                container.SetValue(reference, true);
                // The slider is still null while CreateToggle runs, so a toggle callback fired
                // during creation skips this step.
                if (_slider != null)
                    _slider.Interactable = _container.IsActive && value;
            });

            // The slider's range comes from the multiplier's own MinValue and MaxValue.
            _slider = menuFactory.CreateSlider(_layoutParent, string.Empty, string.Empty, reference.value, reference.MinValue, reference.MaxValue, (float value) =>
            {
                reference.value = value;
                container.SetValue(reference, true);
            });

            _toggle.Interactable = container.IsActive;
            // Slider interactability is set here, on toggle changes and on container active changes.
            _slider.Interactable = container.IsActive && reference.overrideDefaultValue;

            _container.OnActiveChanged += HandleContainerActiveChanged;
        }

        private void HandleContainerActiveChanged(bool isActive)
        {
            if (_toggle != null)
                _toggle.Interactable = isActive;

            if (_slider != null)
            {
                // Reads the current value from the container, not the captured reference, to
                // decide whether the override is on.
                var reference = (MapEntityMultiplier)_container.GetValue();
                _slider.Interactable = isActive && reference.overrideDefaultValue;
            }
        }

        public void Refresh(bool shouldShow)
        {
            if (_layoutParent != null)
                _layoutParent.Active = shouldShow;
        }

        public void Destroy()
        {
            _container.OnActiveChanged -= HandleContainerActiveChanged;
            _toggle.OnToggleValueChanged = null;
            _toggle.Destroy();
            _toggle = null;

            _slider.OnSliderValueChanged = null;
            _slider.Destroy();
            _slider = null;

            _layoutParent.Destroy();
            _layoutParent = null;
        }
    }
}
