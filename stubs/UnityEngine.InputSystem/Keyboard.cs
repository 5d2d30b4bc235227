// Stand-in for Unity's Input System Keyboard: a keyboard whose keys the host presses and releases (see InputSystem).
namespace UnityEngine.InputSystem
{
    using System;
    using System.Collections.Generic;
    using UnityEngine.InputSystem.Controls;

    /// <summary>
    /// The one keyboard. Host side: <c>Keyboard.current.SetKeyDown(Key.Z)</c>,
    /// <c>Keyboard.current.SetKeyUp(Key.Z)</c> (or <c>Keyboard.current[Key.Z].SetPressed(bool)</c>),
    /// then <see cref="InputSystem.Update"/> at the start of the frame publishes the new state.
    /// </summary>
    public class Keyboard
    {
        private static readonly Keyboard _current = new Keyboard();

        private readonly Dictionary<Key, KeyControl> _keys = new Dictionary<Key, KeyControl>();
        private readonly List<KeyControl> _allKeys = new List<KeyControl>();

        private Keyboard()
        {
            foreach (Key key in Enum.GetValues(typeof(Key)))
            {
                if (key == Key.None || key == Key.IMESelected || _keys.ContainsKey(key))
                {
                    continue;
                }

                var control = new KeyControl();
                _keys.Add(key, control);
                _allKeys.Add(control);
            }
        }

        public static Keyboard current => _current;

        public KeyControl this[Key key] => _keys[key];

        /// <summary>Held while either shift key is held.</summary>
        public ButtonControl shiftKey { get; } = new ButtonControl();

        /// <summary>Held while either control key is held.</summary>
        public ButtonControl ctrlKey { get; } = new ButtonControl();

        /// <summary>Held while either alt key is held.</summary>
        public ButtonControl altKey { get; } = new ButtonControl();

        /// <summary>Host side: the key goes down.</summary>
        public void SetKeyDown(Key key)
        {
            this[key].SetPressed(true);
        }

        /// <summary>Host side: the key goes up.</summary>
        public void SetKeyUp(Key key)
        {
            this[key].SetPressed(false);
        }

        /// <summary>Host side: lets go of every key.</summary>
        public void ReleaseAll()
        {
            foreach (KeyControl control in _allKeys)
            {
                control.SetPressed(false);
            }
        }

        internal void Advance()
        {
            foreach (KeyControl control in _allKeys)
            {
                control.Advance();
            }

            AdvanceCombined(shiftKey, Key.LeftShift, Key.RightShift);
            AdvanceCombined(ctrlKey, Key.LeftCtrl, Key.RightCtrl);
            AdvanceCombined(altKey, Key.LeftAlt, Key.RightAlt);
        }

        private void AdvanceCombined(ButtonControl combined, Key left, Key right)
        {
            KeyControl a = this[left];
            KeyControl b = this[right];
            if (a.wasPressedThisFrame || b.wasPressedThisFrame)
            {
                combined.SetPressed(true);
            }
            combined.SetPressed(a.isPressed || b.isPressed);
            combined.Advance();
        }
    }
}
