namespace SongsOfConquest.Client.View
{
    using System;
    using SongsOfConquest.Common.Details;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.InputSystem;

    /// <summary>
    /// A tooltip for the world under the pointer: each frame the pointer is not over the
    /// interface, <see cref="OnGetTooltip"/> is asked for the details at the pointer's position and
    /// they become the <see cref="CurrentDetails"/> shown.
    /// </summary>
    public class RuntimeSceneTooltipBehavior : MonoBehaviour
    {
        public Func<Vector2, IDetails> OnGetTooltip { get; set; }

        /// <summary>The details shown now; null when there is no tooltip.</summary>
        public IDetails CurrentDetails { get; private set; }

        private void Update()
        {
            var mouse = Mouse.current;
            bool overUI = EventSystem.current != null && EventSystem.current.IsPointerOverGameObject();
            if (mouse == null || overUI || OnGetTooltip == null)
            {
                CurrentDetails = null;
                return;
            }

            CurrentDetails = OnGetTooltip(mouse.position.ReadValue());
        }
    }
}
