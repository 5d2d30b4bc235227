/*
 * A slider element exposing its value, its range, display options, and a callback that receives
 * the slider whose value changed.
 */
namespace SongsOfConquest.Client.UI
{
    using System;

    public interface IUISlider : IUITransform
    {
        float SliderValue { get; set; }

        float SliderMinValue { get; set; }

        float SliderMaxValue { get; set; }

        bool UseWholeNumbers { get; set; }

        bool DrawAsPercent { get; set; }

        Action<IUISlider> OnSliderValueChanged { get; set; }
    }
}
