namespace SongsOfConquest.Client.InputManagement
{
    using System;

    /// <summary>
    /// Fires its callback when the key mapped to an action goes down (or up, or is held).
    /// </summary>
    public class BasicCallback : IInputCallback
    {
        public BasicCallback(string action, Action callback, InputPhase phase = InputPhase.Down)
        {
            Action = action;
            Callback = callback;
            Phase = phase;
        }

        public string Action { get; }

        public InputPhase Phase { get; }

        public Action Callback { get; }
    }
}
