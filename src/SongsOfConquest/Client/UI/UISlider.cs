namespace SongsOfConquest.Client.UI
{
    using System;
    using UnityEngine;

    /// <summary>
    /// A labelled slider. <see cref="SliderValue"/> is kept between the limits and the minimum and
    /// maximum (and whole when asked); a change calls <see cref="OnSliderValueChanged"/>.
    /// </summary>
    public class UISlider : UITransform, IUISlider
    {
        private float _value;
        private float _min;
        private float _max = 1f;

        public string Text { get; set; } = string.Empty;

        public bool UseWholeNumbers { get; set; }

        public bool DrawAsPercent { get; set; }

        /// <summary>The lowest minimum the slider may be given.</summary>
        public float SliderMinLimit { get; set; } = float.MinValue;

        /// <summary>The highest maximum the slider may be given.</summary>
        public float SliderMaxLimit { get; set; } = float.MaxValue;

        public Action<IUISlider> OnSliderValueChanged { get; set; }

        public float SliderMinValue
        {
            get => _min;
            set
            {
                _min = Mathf.Max(value, SliderMinLimit);
                SetValue(_value, true);
            }
        }

        public float SliderMaxValue
        {
            get => _max;
            set
            {
                _max = Mathf.Min(value, SliderMaxLimit);
                SetValue(_value, true);
            }
        }

        public float SliderValue
        {
            get => _value;
            set => SetValue(value, true);
        }

        internal void SetValueWithoutNotify(float value)
        {
            SetValue(value, false);
        }

        private void SetValue(float value, bool notify)
        {
            var clamped = Mathf.Clamp(value, _min, Mathf.Max(_min, _max));
            if (UseWholeNumbers)
            {
                clamped = Mathf.Round(clamped);
            }

            if (clamped == _value)
            {
                return;
            }

            _value = clamped;
            if (notify)
            {
                OnSliderValueChanged?.Invoke(this);
            }
        }
    }
}
