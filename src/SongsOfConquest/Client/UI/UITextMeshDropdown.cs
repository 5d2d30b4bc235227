namespace SongsOfConquest.Client.UI
{
    using System;
    using System.Collections.Generic;
    using SongsOfConquest.Common.Details;
    using UnityEngine;

    /// <summary>
    /// A labelled choice among options. Setting <see cref="DropdownValue"/> (as choosing an option
    /// does) keeps it within the options and calls <see cref="OnDropdownValueChanged"/> when it
    /// changed.
    /// </summary>
    public class UITextMeshDropdown : UITransform, IUITextMeshDropdown
    {
        private readonly List<Option> _options = new List<Option>();
        private int _value;

        public string Text { get; set; } = string.Empty;

        public Action OnDropdownValueChanged { get; set; }

        public IReadOnlyList<Option> Options => _options;

        public int DropdownValue
        {
            get => _value;
            set
            {
                var clamped = Clamp(value);
                if (clamped == _value)
                {
                    return;
                }

                _value = clamped;
                OnDropdownValueChanged?.Invoke();
            }
        }

        internal void SetValueWithoutNotify(int value)
        {
            _value = Clamp(value);
        }

        public void SetDropdownOptions(List<Option> options)
        {
            _options.Clear();
            if (options != null)
            {
                _options.AddRange(options);
            }

            _value = Clamp(_value);
        }

        /// <summary>Keeps a value within the options; 0 when there are none.</summary>
        private int Clamp(int value)
        {
            return _options.Count == 0 ? 0 : Mathf.Clamp(value, 0, _options.Count - 1);
        }

        /// <summary>
        /// One choice: its text, the tooltip for it and an icon.
        /// </summary>
        public class Option
        {
            public Option(string text, string tooltip = "", Sprite sprite = null, IDetails details = null)
            {
                Text = text;
                Tooltip = tooltip;
                Sprite = sprite;
                Details = details;
            }

            public string Text { get; }

            public string Tooltip { get; }

            public Sprite Sprite { get; }

            public IDetails Details { get; }
        }
    }
}
