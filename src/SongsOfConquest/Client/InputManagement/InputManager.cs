/*
 * Keeps callback registrations and a set of polling owners, and serves both from Tick, which
 * Zenject calls once a frame as an ITickable. Tick first updates the mouse. Then, for each action
 * that has callbacks, it finds which of down, up and held are true and calls only those callbacks
 * at the highest level registered for the action whose phase matched. Owners that poll instead ask
 * IsKeyDown and the related methods, which answer true only for owners added through
 * RegisterAsButtonPoller. Unregister removes an owner's callbacks, matched through the owner
 * OwnerOf found at registration, and also its polling entry.
 */
namespace SongsOfConquest.Client.InputManagement
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using UnityEngine.InputSystem;
    using UnityEngine.InputSystem.Controls;
    using Zenject;

    /// <summary>
    /// Reads the keyboard and mouse once a frame. Each action whose key went down, up or is held
    /// goes to the callbacks of the highest <see cref="InputLevel"/> registered for it; callbacks
    /// for any key get every key press.
    /// </summary>
    public class InputManager : IInputManager, ITickable
    {
        /// <summary>
        /// Every Key value except None and IMESelected, each appearing once, because Distinct drops
        /// duplicate values. Scanned only for any-key callbacks.
        /// </summary>
        private static readonly Key[] AllKeys = Enum.GetValues(typeof(Key)).Cast<Key>()
            .Where(x => x != Key.None && x != Key.IMESelected).Distinct().ToArray();

        private readonly ScreenInput _screen = new ScreenInput();
        /// <summary>
        /// Kept in registration order, which sets the order in which the callbacks of one action
        /// run.
        /// </summary>
        private readonly List<Registration> _callbacks = new List<Registration>();
        /// <summary>
        /// The owners allowed to use the polling methods, each with the level it registered with.
        /// </summary>
        private readonly Dictionary<object, InputLevel> _pollers = new Dictionary<object, InputLevel>();
        private readonly Dictionary<string, InputBinding> _bindings;

        public InputManager()
        {
            // A copy of the defaults, so a lookup here never touches InputActions.DefaultBindings.
            _bindings = new Dictionary<string, InputBinding>(InputActions.DefaultBindings);
        }

        public IScreenInput Screen => _screen;

        public void AddInputCallback(InputLevel level, string action, Action callback)
        {
            AddInputCallback(level, new BasicCallback(action, callback));
        }

        public void AddInputCallback(string action, Action callback)
        {
            // The Global level is used when no level is given.
            AddInputCallback(InputLevel.Global, action, callback);
        }

        public void AddInputCallback(InputLevel level, params IInputCallback[] callbacks)
        {
            foreach (var callback in callbacks)
            {
                // A null callback, or one with no delegate, is skipped without an error.
                if (callback?.Callback == null)
                {
                    continue;
                }

                // The owner comes from the delegate, so Unregister(owner) can remove this entry
                // later. If the owner comes out null, only Unregister(null) removes the entry.
                _callbacks.Add(new Registration(OwnerOf(callback.Callback), level, callback));
            }
        }

        public void RegisterAsButtonPoller(object owner, InputLevel level)
        {
            // Registering the same owner again replaces its level.
            _pollers[owner] = level;
        }

        public bool IsKeyDown(object owner, string action)
        {
            // Returns false for an owner that isn't registered, even while the key is down.
            return _pollers.ContainsKey(owner) && IsInPhase(action, InputPhase.Down);
        }

        public bool IsKeyUp(object owner, string action)
        {
            return _pollers.ContainsKey(owner) && IsInPhase(action, InputPhase.Up);
        }

        public bool IsKeyUp(object owner, Key key)
        {
            return _pollers.ContainsKey(owner) && IsInPhase(key, InputPhase.Up);
        }

        public bool IsKeyHeld(object owner, Key key)
        {
            return _pollers.ContainsKey(owner) && IsInPhase(key, InputPhase.Held);
        }

        /// <summary>
        /// Reads either Shift key directly, without going through a binding.
        /// </summary>
        public bool IsShiftHeld()
        {
            return Keyboard.current != null && Keyboard.current.shiftKey.isPressed;
        }

        public string GetMappedButtonName(string action, bool inBrackets = false)
        {
            // A null or unknown action gives empty text rather than an exception.
            if (action == null || !_bindings.TryGetValue(action, out var binding))
            {
                return string.Empty;
            }

            // For example, Save with inBrackets gives "[Ctrl+S]".
            return inBrackets ? $"[{binding}]" : binding.ToString();
        }

        public void Unregister(object owner)
        {
            // Owners are compared by reference. The owner's polling entry is removed as well.
            _callbacks.RemoveAll(x => ReferenceEquals(x.Owner, owner));
            _pollers.Remove(owner);
        }

        public void Tick()
        {
            // The mouse is updated every frame, even when there is no keyboard or nothing is
            // registered.
            _screen.Update();

            if (Keyboard.current == null || _callbacks.Count == 0)
            {
                return;
            }

            // Copied first: callbacks may add or remove registrations.
            var snapshot = _callbacks.ToList();
            // Callbacks are collected first and run only after every test is done. As a result, a
            // callback added during this frame waits for the next frame, and one removed by an
            // earlier callback still runs this frame.
            var toInvoke = new List<Action>();

            // Groups callbacks by their action string. Any-key callbacks, whose action is null,
            // are handled further down.
            foreach (var group in snapshot.Where(x => x.Callback.Action != null).GroupBy(x => x.Callback.Action))
            {
                // More than one phase can be true at once. In the frame a key goes down it is
                // usually also pressed, so Down and Held callbacks both run.
                var phases = new[] { InputPhase.Down, InputPhase.Up, InputPhase.Held }
                    .Where(phase => IsInPhase(group.Key, phase)).ToList();
                if (phases.Count == 0)
                {
                    continue;
                }

                // Only the highest level present for this action runs. Lower levels are blocked
                // even when only their phase matched. For example, with a Down callback at one
                // level and an Up callback at a higher level on the same action, pressing the key
                // fires neither.
                var topLevel = group.Max(x => x.Level);
                toInvoke.AddRange(group
                    .Where(x => x.Level == topLevel && phases.Contains(x.Callback.Phase))
                    .Select(x => x.Callback.Callback));
            }

            // The keys are looked at only when some callback wants any key.
            var anyKeyCallbacks = snapshot.Where(x => x.Callback.Action == null).Select(x => x.Callback.Callback).ToList();
            // True if any key was pressed this frame, whatever modifiers are held and whatever it
            // is bound to.
            if (anyKeyCallbacks.Count > 0 && AllKeys.Any(key => Control(key)?.wasPressedThisFrame == true))
            {
                toInvoke.AddRange(anyKeyCallbacks);
            }

            foreach (var action in toInvoke)
            {
                action();
            }
        }

        /// <summary>
        /// Looks up the action's key and tests the phase. An unknown or null action is never in any
        /// phase.
        /// </summary>
        private bool IsInPhase(string action, InputPhase phase)
        {
            if (action == null || !_bindings.TryGetValue(action, out var binding))
            {
                return false;
            }

            // Down and held need the modifiers to match exactly, so Ctrl+S doesn't fire while
            // Shift is also held. Release skips this check, so letting go of Ctrl before S still
            // reports S going up. Bindings to a modifier key skip it too.
            if (!binding.IsModifierKey && phase != InputPhase.Up)
            {
                var keyboard = Keyboard.current;
                if (keyboard == null ||
                    keyboard.ctrlKey.isPressed != binding.Ctrl ||
                    keyboard.shiftKey.isPressed != binding.Shift ||
                    keyboard.altKey.isPressed != binding.Alt)
                {
                    return false;
                }
            }

            return IsInPhase(binding.Key, phase);
        }

        /// <summary>
        /// Down and up are edges within this frame, while Held, the default branch, is true on
        /// every frame the key is pressed.
        /// </summary>
        private static bool IsInPhase(Key key, InputPhase phase)
        {
            var control = Control(key);
            if (control == null)
            {
                return false;
            }

            switch (phase)
            {
                case InputPhase.Down: return control.wasPressedThisFrame;
                case InputPhase.Up: return control.wasReleasedThisFrame;
                default: return control.isPressed;
            }
        }

        private static KeyControl Control(Key key)
        {
            var keyboard = Keyboard.current;
            if (keyboard == null)
            {
                return null;
            }

            // Indexing throws for a key this keyboard lacks, and such a key is treated as absent.
            try
            {
                return keyboard[key];
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
        }

        /// <summary>
        /// The object a callback belongs to: the delegate's target, or the object a lambda's
        /// closure captured as <c>this</c>.
        /// </summary>
        private static object OwnerOf(Delegate callback)
        {
            // A static method has no target, so its owner is null.
            object target = callback.Target;
            if (target == null)
            {
                return null;
            }

            var type = target.GetType();
            // A target whose type name contains "<>" is treated as a closure, and its field whose
            // name ends in "__this" holds the object that created the lambda.
            if (type.Name.Contains("<>"))
            {
                var self = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name.EndsWith("__this"));
                if (self != null)
                {
                    return self.GetValue(target);
                }

                // A closure over locals only: find the display class that holds this.
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Looks only one level deep, into a field whose value is itself such a
                    // closure.
                    var value = field.GetValue(target);
                    if (value != null && value.GetType().Name.Contains("<>"))
                    {
                        var inner = value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                            .FirstOrDefault(x => x.Name.EndsWith("__this"));
                        if (inner != null)
                        {
                            return inner.GetValue(value);
                        }
                    }
                }
            }

            // For a plain instance method, the target itself is the owner. This is also the
            // fallback for a closure where no such field was found.
            return target;
        }

        /// <summary>
        /// One registered callback, stored with the owner used to remove it and the level used to
        /// rank it.
        /// </summary>
        private class Registration
        {
            public Registration(object owner, InputLevel level, IInputCallback callback)
            {
                Owner = owner;
                Level = level;
                Callback = callback;
            }

            public object Owner { get; }

            public InputLevel Level { get; }

            public IInputCallback Callback { get; }
        }
    }
}
