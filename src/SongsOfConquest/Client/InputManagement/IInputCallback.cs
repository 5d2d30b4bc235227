namespace SongsOfConquest.Client.InputManagement
{
    using System;

    /// <summary>
    /// A callback the input manager fires for an action (or for any key) in a phase.
    /// </summary>
    public interface IInputCallback
    {
        /// <summary>The action name from <see cref="InputActions"/>; null for any key.</summary>
        string Action { get; }

        InputPhase Phase { get; }

        Action Callback { get; }
    }
}
