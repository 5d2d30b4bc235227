namespace SongsOfConquest.Client.InputManagement
{
    using System;
    using UnityEngine;

    /// <summary>
    /// One pointer button on the screen (primary: left mouse button, secondary: right).
    /// </summary>
    public interface IPointerInput
    {
        /// <summary>The button went down this frame.</summary>
        Action OnStart { get; set; }

        /// <summary>Every frame after the start while the button is held.</summary>
        Action OnDrag { get; set; }

        /// <summary>The button went up.</summary>
        Action OnEnd { get; set; }

        /// <summary>The button went up close to where it went down.</summary>
        Action OnClick { get; set; }

        /// <summary>The pointer's screen position in pixels.</summary>
        Vector2 Position { get; }

        /// <summary>True while the button is held.</summary>
        bool IsActive { get; }

        /// <summary>True while the pointer is over an interface element.</summary>
        bool IsOverUI { get; }
    }
}
