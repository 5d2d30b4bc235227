namespace SongsOfConquest.Client.UI
{
    using System;

    /// <summary>
    /// A labelled check box. Setting <see cref="ToggleValue"/> (as a click does) calls
    /// <see cref="OnToggleValueChanged"/> when the value changed.
    /// </summary>
    public class UIToggle : UITransform, IUIToggle
    {
        private bool _value;

        public string Text { get; set; } = string.Empty;

        public Action OnToggleValueChanged { get; set; }

        public bool ToggleValue
        {
            get => _value;
            set
            {
                if (_value == value)
                {
                    return;
                }

                _value = value;
                OnToggleValueChanged?.Invoke();
            }
        }

        public void SetToggleWithoutNotify(bool value)
        {
            _value = value;
        }

        /// <summary>Reports the current value to the listeners, as at start.</summary>
        public void ForceInitialize()
        {
            OnToggleValueChanged?.Invoke();
        }
    }
}
