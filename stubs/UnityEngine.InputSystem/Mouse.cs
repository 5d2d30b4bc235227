// Stand-in for Unity's Input System Mouse: a mouse whose position and buttons the host sets (see InputSystem).
namespace UnityEngine.InputSystem
{
    using UnityEngine.InputSystem.Controls;

    /// <summary>
    /// The one mouse. Host side: <c>Mouse.current.SetPosition(new Vector2(960, 540))</c>,
    /// <c>Mouse.current.leftButton.SetPressed(true)</c> (also <c>rightButton</c>); then
    /// <see cref="InputSystem.Update"/> at the start of the frame publishes them.
    /// </summary>
    public class Mouse
    {
        private static readonly Mouse _current = new Mouse();

        private Vector2 _pendingPosition;

        private Mouse()
        {
        }

        public static Mouse current => _current;

        /// <summary>Screen position in pixels, origin at the bottom left.</summary>
        public Vector2Control position { get; } = new Vector2Control();

        public ButtonControl leftButton { get; } = new ButtonControl();

        public ButtonControl rightButton { get; } = new ButtonControl();

        /// <summary>Host side: moves the pointer to a screen position in pixels.</summary>
        public void SetPosition(Vector2 screenPosition)
        {
            _pendingPosition = screenPosition;
        }

        internal void Advance()
        {
            position.Set(_pendingPosition);
            leftButton.Advance();
            rightButton.Advance();
        }
    }
}
