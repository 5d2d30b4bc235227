/*
 * Every new value passes through Accept before it is stored. Only the InputFieldValue setter, and
 * the int setter that goes through it, raise OnInputFieldChanged; SetTextWithoutNotify,
 * SetContentType and SetLineType filter the value without notifying.
 */
namespace SongsOfConquest.Client.UI
{
    using System;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// A labelled text field. Setting <see cref="InputFieldValue"/> (as typing does) keeps only
    /// what the content type accepts, cuts it to the character limit and calls
    /// <see cref="OnInputFieldChanged"/> when the value changed.
    /// </summary>
    public class UITextMeshInputField : UITransform, IUITextMeshInputField
    {
        private string _value = string.Empty;
        private InputFieldContentType _contentType = InputFieldContentType.Standard;
        private InputFieldLineType _lineType = InputFieldLineType.SingleLine;

        public string Text { get; set; } = string.Empty;

        public int CharacterLimit { get; set; }

        public Action<IUITextMeshInputField> OnInputFieldChanged { get; set; }

        public string InputFieldValue
        {
            get => _value;
            set
            {
                var accepted = Accept(value);
                // The filtered text is what gets compared, so input that filters down to the
                // current value raises no callback; a letter typed into a number field is an
                // example.
                if (accepted == _value)
                {
                    return;
                }

                _value = accepted;
                OnInputFieldChanged?.Invoke(this);
            }
        }

        public int InputFieldValueInt
        {
            get => int.Parse(_value, NumberStyles.Integer, CultureInfo.InvariantCulture);
            // With the invariant culture, the text is the same on every locale; for example, -5
            // becomes "-5".
            set => InputFieldValue = value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Text that does not parse as a uint, such as an empty or negative value, reads as 0.
        /// </summary>
        public uint InputFieldValueUint =>
            uint.TryParse(_value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : 0u;

        public float InputFieldValueFloat => float.Parse(_value, NumberStyles.Float, CultureInfo.InvariantCulture);

        public void SetTextWithoutNotify(string value)
        {
            _value = Accept(value);
        }

        /// <summary>
        /// Filters the current value again under the new rule, without raising the callback.
        /// </summary>
        public void SetContentType(InputFieldContentType contentType)
        {
            _contentType = contentType;
            _value = Accept(_value);
        }

        public void SetLineType(InputFieldLineType lineType)
        {
            _lineType = lineType;
            _value = Accept(_value);
        }

        private string Accept(string value)
        {
            value ??= string.Empty;
            if (_lineType == InputFieldLineType.SingleLine)
            {
                value = value.Replace("\r", string.Empty).Replace("\n", string.Empty);
            }

            switch (_contentType)
            {
                case InputFieldContentType.IntegerNumber:
                    // The index counts from the start of the text after line breaks are removed,
                    // so only a leading minus is kept. For example, "-12a-3" becomes "-123", and
                    // with CharacterLimit 3 the step below cuts it to "-12".
                    value = new string(value.Where((c, i) => char.IsDigit(c) || (c == '-' && i == 0)).ToArray());
                    break;
                case InputFieldContentType.DecimalNumber:
                    value = new string(value.Where((c, i) => char.IsDigit(c) || c == '.' || (c == '-' && i == 0)).ToArray());
                    break;
            }

            // Zero or less means no limit. Changing CharacterLimit on its own does not shorten the
            // stored value; that happens only when the next value passes through here.
            if (CharacterLimit > 0 && value.Length > CharacterLimit)
            {
                value = value.Substring(0, CharacterLimit);
            }

            return value;
        }
    }
}
