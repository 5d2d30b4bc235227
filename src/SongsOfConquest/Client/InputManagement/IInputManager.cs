namespace SongsOfConquest.Client.InputManagement
{
    using System;
    using UnityEngine.InputSystem;

    /// <summary>
    /// Maps the keyboard and mouse to named actions and hands them to the registered callbacks by
    /// input level; the pointer buttons are reported through <see cref="Screen"/>.
    /// </summary>
    public interface IInputManager
    {
        IScreenInput Screen { get; }

        /// <summary>
        /// Calls <paramref name="callback"/> when the action's key goes down; the owner is the
        /// callback's target object.
        /// </summary>
        void AddInputCallback(InputLevel level, string action, Action callback);

        /// <summary>
        /// Same as the overload with a level, at <see cref="InputLevel.Global"/>.
        /// </summary>
        void AddInputCallback(string action, Action callback);

        void AddInputCallback(InputLevel level, params IInputCallback[] callbacks);

        /// <summary>
        /// Lets <paramref name="owner"/> poll key state with IsKeyDown/IsKeyUp/IsKeyHeld.
        /// </summary>
        void RegisterAsButtonPoller(object owner, InputLevel level);

        bool IsKeyDown(object owner, string action);

        bool IsKeyUp(object owner, string action);

        bool IsKeyUp(object owner, Key key);

        bool IsKeyHeld(object owner, Key key);

        bool IsShiftHeld();

        /// <summary>
        /// The name of the key mapped to an action, e.g. "Ctrl+S"; in brackets when asked.
        /// </summary>
        string GetMappedButtonName(string action, bool inBrackets = false);

        /// <summary>
        /// Removes every callback and poller registration of <paramref name="owner"/>.
        /// </summary>
        void Unregister(object owner);
    }
}
