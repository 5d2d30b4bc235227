/*
 * Holds the left and right mouse buttons and updates both with the same pointer position each time
 * InputManager.Tick calls Update. With no mouse the position is zero and both buttons keep their
 * state.
 */
namespace SongsOfConquest.Client.InputManagement
{
    using UnityEngine.InputSystem;

    /// <summary>
    /// The left (primary) and right (secondary) mouse buttons.
    /// </summary>
    public class ScreenInput : IScreenInput
    {
        private readonly PointerInput _primary = new PointerInput(() => Mouse.current?.leftButton);
        private readonly PointerInput _secondary = new PointerInput(() => Mouse.current?.rightButton);

        public IPointerInput Primary => _primary;

        public IPointerInput Secondary => _secondary;

        public void Update()
        {
            var position = Mouse.current != null ? Mouse.current.position.ReadValue() : default;
            _primary.Update(position);
            _secondary.Update(position);
        }
    }
}
