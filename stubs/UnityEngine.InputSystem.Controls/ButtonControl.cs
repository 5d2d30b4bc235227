// Stand-in for Unity's Input System ButtonControl: a button whose pressed state the host sets (see InputSystem).
namespace UnityEngine.InputSystem.Controls
{
    /// <summary>
    /// The host calls <see cref="SetPressed"/> whenever it learns the button's state; the state
    /// becomes visible to the game at the next <see cref="InputSystem.Update"/>. A press and a
    /// release that both happen between two updates still show as pressed and released this frame.
    /// </summary>
    public class ButtonControl
    {
        private bool _pending;
        private bool _downSinceUpdate;
        private bool _upSinceUpdate;
        private bool _pressed;
        private bool _pressedThisFrame;
        private bool _releasedThisFrame;

        public bool isPressed => _pressed;

        public bool wasPressedThisFrame => _pressedThisFrame;

        public bool wasReleasedThisFrame => _releasedThisFrame;

        /// <summary>Host side: the button is now held (true) or let go (false).</summary>
        public void SetPressed(bool pressed)
        {
            if (pressed == _pending)
            {
                return;
            }

            _pending = pressed;
            if (pressed)
            {
                _downSinceUpdate = true;
            }
            else
            {
                _upSinceUpdate = true;
            }
        }

        /// <summary>Publishes the state set since the last update as this frame's state.</summary>
        internal void Advance()
        {
            _pressed = _pending;
            _pressedThisFrame = _downSinceUpdate;
            _releasedThisFrame = _upSinceUpdate;
            _downSinceUpdate = false;
            _upSinceUpdate = false;
        }
    }
}
