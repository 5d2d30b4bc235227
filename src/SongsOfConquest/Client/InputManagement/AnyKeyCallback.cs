namespace SongsOfConquest.Client.InputManagement
{
    using System;

    /// <summary>
    /// Fires its callback on any key press, whatever the action.
    /// </summary>
    public class AnyKeyCallback : IInputCallback
    {
        public AnyKeyCallback(Action callback)
        {
            Callback = callback;
        }

        public string Action => null;

        public InputPhase Phase => InputPhase.Down;

        public Action Callback { get; }
    }
}
