/*
 * Tracks one mouse button through press, drag and release, and raises OnStart, OnDrag, OnEnd and
 * OnClick from Update. The button is fetched through the delegate on every call, so while there is
 * no mouse only Position changes.
 */
namespace SongsOfConquest.Client.InputManagement
{
    using System;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.InputSystem.Controls;

    /// <summary>
    /// One mouse button, updated once a frame by the <see cref="InputManager"/>.
    /// </summary>
    public class PointerInput : IPointerInput
    {
        /// <summary>
        /// Distance in pixels the pointer may move between press and release for a click.
        /// </summary>
        private const float ClickDistance = 10f;

        private readonly Func<ButtonControl> _button;
        private Vector2 _startPosition;

        public PointerInput(Func<ButtonControl> button)
        {
            _button = button;
        }

        public Action OnStart { get; set; }

        public Action OnDrag { get; set; }

        public Action OnEnd { get; set; }

        public Action OnClick { get; set; }

        public Vector2 Position { get; private set; }

        public bool IsActive { get; private set; }

        public bool IsOverUI => EventSystem.current != null && EventSystem.current.IsPointerOverGameObject();

        public void Update(Vector2 position)
        {
            Position = position;
            ButtonControl button = _button();
            if (button == null)
            {
                return;
            }

            // A press starts a gesture, and because of the else, that frame doesn't also raise
            // OnDrag.
            if (button.wasPressedThisFrame && !IsActive)
            {
                IsActive = true;
                _startPosition = position;
                OnStart?.Invoke();
            }
            else if (IsActive && button.isPressed)
            {
                OnDrag?.Invoke();
            }

            // This runs after the press check, so a press and release in the same frame raises
            // OnStart, then OnEnd, then OnClick.
            if (IsActive && !button.isPressed)
            {
                IsActive = false;
                OnEnd?.Invoke();
                // Pressed at (100,100) and released at (106,108) gives a distance of 10, which
                // still counts as a click. A release at (100,111) gives 11, which does not.
                if ((position - _startPosition).magnitude <= ClickDistance)
                {
                    OnClick?.Invoke();
                }
            }
        }
    }
}
