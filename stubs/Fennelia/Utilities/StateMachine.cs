// Replacement for the maker's framework state machine: keyed states, change runs exit then enter, Update runs the current state.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fennelia.Utilities
{
    /// <summary>
    /// State machine over state objects registered under a key. ChangeState always exits the
    /// current state and enters the new one, also when the key is the current one.
    /// </summary>
    public class StateMachine<TKey, TObj> where TObj : class, IState
    {
        private readonly string _name;
        private readonly bool _log;
        private readonly Dictionary<TKey, TObj> _states = new Dictionary<TKey, TObj>();

        public TKey CurrentStateType { get; private set; }
        public TObj CurrentStateObject { get; private set; }

        public StateMachine(string name, bool log)
        {
            _name = name;
            _log = log;
        }

        public void RegisterState(TKey key, TObj state)
        {
            _states[key] = state;
        }

        /// <summary>
        /// Exits the current state and enters the state registered under key. A key without a
        /// registered state becomes current with no state object.
        /// </summary>
        public void ChangeState(TKey key)
        {
            TObj previous = CurrentStateObject;
            previous?.OnExit?.Invoke();

            _states.TryGetValue(key, out TObj next);
            CurrentStateType = key;
            CurrentStateObject = next;

            if (_log)
            {
                Debug.Log($"[{_name}] state -> {key}");
            }

            next?.OnEnter?.Invoke();
        }

        public void Update()
        {
            CurrentStateObject?.OnUpdate?.Invoke();
        }

        public TObj GetStateObject(TKey key)
        {
            _states.TryGetValue(key, out TObj state);
            return state;
        }

        public TKey GetStateType(TObj state)
        {
            foreach (KeyValuePair<TKey, TObj> pair in _states)
            {
                if (ReferenceEquals(pair.Value, state))
                {
                    return pair.Key;
                }
            }

            return default;
        }
    }

    /// <summary>
    /// State machine whose states are plain enter, update and exit callbacks.
    /// </summary>
    public class StateMachine<TKey> : StateMachine<TKey, IState>
    {
        public StateMachine(string name, bool log) : base(name, log)
        {
        }

        public void RegisterState(TKey key, Action onEnter, Action onUpdate = null, Action onExit = null)
        {
            RegisterState(key, new CallbackState { OnEnter = onEnter, OnUpdate = onUpdate, OnExit = onExit });
        }

        private class CallbackState : IState
        {
            public Action OnEnter { get; set; }
            public Action OnUpdate { get; set; }
            public Action OnExit { get; set; }
        }
    }
}
