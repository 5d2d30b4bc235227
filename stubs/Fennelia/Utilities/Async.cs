// Replacement for the maker's framework promise: completes once, runs every waiting callback, later waiters run at once.
using System;
using System.Collections.Generic;
using System.Threading;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Fennelia.Utilities
{
    /// <summary>
    /// A promise without a value. Wait registers a callback that runs when Complete is called,
    /// or immediately when it has already completed.
    /// </summary>
    public class Async
    {
        private List<Action> _callbacks = new List<Action>();

        public bool IsCompleted { get; private set; }

        public void Complete()
        {
            if (IsCompleted)
            {
                return;
            }

            IsCompleted = true;
            List<Action> callbacks = _callbacks;
            _callbacks = null;
            foreach (Action callback in callbacks)
            {
                callback?.Invoke();
            }
        }

        public Async Wait(Action callback)
        {
            if (IsCompleted)
            {
                callback?.Invoke();
            }
            else
            {
                _callbacks.Add(callback);
            }

            return this;
        }

        /// <summary>
        /// A UniTask that finishes when this promise completes. Cancelling stops only the wait;
        /// the timing is not used, the await resumes where the promise completes.
        /// </summary>
        public UniTask ToUniTask(PlayerLoopTiming timing = PlayerLoopTiming.Update, CancellationToken cancellationToken = default)
        {
            UniTaskCompletionSource source = new UniTaskCompletionSource();
            if (cancellationToken.CanBeCanceled)
            {
                cancellationToken.Register(() => source.TrySetCanceled(cancellationToken));
            }

            Wait(() => source.TrySetResult());
            return source.Task;
        }

        /// <summary>
        /// Wraps a task: the returned promise completes with the task's result. An exception in
        /// the task goes to onException, or to the log when none is given, and the promise stays
        /// pending.
        /// </summary>
        public static Async<T> FromUniTask<T>(UniTask<T> task, Action<Exception> onException = null)
        {
            Async<T> async = new Async<T>();
            Run(task, async, onException);
            return async;
        }

        private static async void Run<T>(UniTask<T> task, Async<T> async, Action<Exception> onException)
        {
            T result;
            try
            {
                result = await task;
            }
            catch (Exception exception)
            {
                if (onException != null)
                {
                    onException(exception);
                }
                else
                {
                    Debug.LogException(exception);
                }

                return;
            }

            async.Complete(result);
        }
    }

    /// <summary>
    /// A promise of a value of type T.
    /// </summary>
    public class Async<T>
    {
        private List<Action<T>> _callbacks = new List<Action<T>>();

        public bool IsCompleted { get; private set; }
        public T Result { get; private set; }

        public static Async<T> MakePrecompleted(T value)
        {
            Async<T> async = new Async<T>();
            async.Complete(value);
            return async;
        }

        public void Complete(T value)
        {
            if (IsCompleted)
            {
                return;
            }

            Result = value;
            IsCompleted = true;
            List<Action<T>> callbacks = _callbacks;
            _callbacks = null;
            foreach (Action<T> callback in callbacks)
            {
                callback?.Invoke(value);
            }
        }

        public Async<T> Wait(Action<T> callback)
        {
            if (IsCompleted)
            {
                callback?.Invoke(Result);
            }
            else
            {
                _callbacks.Add(callback);
            }

            return this;
        }
    }
}
