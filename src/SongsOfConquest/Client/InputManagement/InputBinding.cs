/*
 * Describes a key together with the Ctrl, Shift and Alt state that must match exactly for it to
 * count, and formats it for display. InputManager compares these flags with the keyboard unless
 * IsModifierKey is true, and ToString gives the text shown for an action.
 */
namespace SongsOfConquest.Client.InputManagement
{
    using System.Text;
    using UnityEngine.InputSystem;

    /// <summary>
    /// A key with the modifiers that must be held with it.
    /// </summary>
    public readonly struct InputBinding
    {
        public InputBinding(Key key, bool ctrl = false, bool shift = false, bool alt = false)
        {
            Key = key;
            Ctrl = ctrl;
            Shift = shift;
            Alt = alt;
        }

        public Key Key { get; }

        public bool Ctrl { get; }

        public bool Shift { get; }

        public bool Alt { get; }

        /// <summary>
        /// True when the key itself is a modifier; then the modifier state is not checked.
        /// </summary>
        public bool IsModifierKey =>
            Key == Key.LeftCtrl || Key == Key.RightCtrl ||
            Key == Key.LeftShift || Key == Key.RightShift ||
            Key == Key.LeftAlt || Key == Key.RightAlt;

        /// <summary>
        /// The name shown to the user, e.g. "Ctrl+Shift+S".
        /// </summary>
        public override string ToString()
        {
            // Modifiers are always written in the order Ctrl, Shift, Alt, whatever order the
            // arguments came in. Key.S with ctrl and shift gives "Ctrl+Shift+S".
            var builder = new StringBuilder();
            if (Ctrl)
            {
                builder.Append("Ctrl+");
            }

            if (Shift)
            {
                builder.Append("Shift+");
            }

            if (Alt)
            {
                builder.Append("Alt+");
            }

            builder.Append(KeyName(Key));
            return builder.ToString();
        }

        /// <summary>
        /// Digits and symbols get their printed character, and LeftAlt and Escape get short names.
        /// Every other key uses its enum name, so Key.F5 shows as "F5" and Key.RightAlt as
        /// "RightAlt".
        /// </summary>
        private static string KeyName(Key key)
        {
            switch (key)
            {
                case Key.Digit0: return "0";
                case Key.Digit1: return "1";
                case Key.Digit2: return "2";
                case Key.Digit3: return "3";
                case Key.Digit4: return "4";
                case Key.Digit5: return "5";
                case Key.Digit6: return "6";
                case Key.Digit7: return "7";
                case Key.Digit8: return "8";
                case Key.Digit9: return "9";
                case Key.Minus: return "-";
                case Key.Equals: return "=";
                case Key.LeftBracket: return "[";
                case Key.RightBracket: return "]";
                case Key.LeftAlt: return "Alt";
                case Key.Escape: return "Esc";
                default: return key.ToString();
            }
        }
    }
}
