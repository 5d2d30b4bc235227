// Stand-in for UniTask's PlayerLoopHelper: the per-frame pump that resumes UniTask waits (Yield, NextFrame, Delay) on the engine's frame thread.
namespace Cysharp.Threading.Tasks
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// UniTask here is built on System.Threading.Tasks, without a SynchronizationContext.
    /// <see cref="Update"/> runs once per engine frame on the frame thread (the "main thread"): the
    /// first UniTask wait creates a hidden runner object (kept across scene loads) whose Update
    /// message calls it, so a host that runs <c>EngineHost.RunFrame</c> needs nothing more. A host
    /// may also call it itself; it pumps at most once per engine frame. Each pump:
    /// <list type="number">
    /// <item>runs the continuations that finished on other threads (a file read's await, say) and
    /// were handed back to the frame thread;</item>
    /// <item>resumes every <c>UniTask.Yield()</c> / <c>UniTask.NextFrame()</c> awaited before this call;</item>
    /// <item>advances every <c>UniTask.Delay</c> awaited before this call by <c>Time.deltaTime</c>
    /// (<c>Time.unscaledDeltaTime</c> when it ignores the time scale) and resumes those that are due.</item>
    /// </list>
    /// Continuations of UniTasks completed on the frame thread run at once, inline, as in UniTask.
    /// Before the first <see cref="Update"/> nothing is handed back: continuations run where they finish.
    /// </summary>
    public static class PlayerLoopHelper
    {
        private static readonly object _lock = new object();
        private static readonly List<Action> _posted = new List<Action>();
        private static readonly List<FrameWaiter> _frameWaiters = new List<FrameWaiter>();
        private static readonly List<DelayWaiter> _delayWaiters = new List<DelayWaiter>();
        private static int _mainThreadId = -1;
        private static long _pumpCount;
        private static int _lastPumpedFrame = -1;
        private static PlayerLoopRunner _runner;

        /// <summary>True on the frame thread, and anywhere before the first frame.</summary>
        public static bool IsMainThread => _mainThreadId == -1 || Thread.CurrentThread.ManagedThreadId == _mainThreadId;

        /// <summary>Called once per engine frame on the frame thread (by the runner, or by the host).</summary>
        public static void Update()
        {
            if (UnityEngine.Time.frameCount == _lastPumpedFrame)
            {
                return;
            }

            _lastPumpedFrame = UnityEngine.Time.frameCount;
            _mainThreadId = Thread.CurrentThread.ManagedThreadId;

            List<Action> posted;
            List<FrameWaiter> dueFrames = new List<FrameWaiter>();
            List<DelayWaiter> dueDelays = new List<DelayWaiter>();
            long pump;

            lock (_lock)
            {
                pump = ++_pumpCount;
                posted = new List<Action>(_posted);
                _posted.Clear();

                for (int i = _frameWaiters.Count - 1; i >= 0; i--)
                {
                    if (_frameWaiters[i].RegisteredAt < pump)
                    {
                        dueFrames.Add(_frameWaiters[i]);
                        _frameWaiters.RemoveAt(i);
                    }
                }

                float scaled = UnityEngine.Time.deltaTime;
                float unscaled = UnityEngine.Time.unscaledDeltaTime;
                for (int i = _delayWaiters.Count - 1; i >= 0; i--)
                {
                    DelayWaiter waiter = _delayWaiters[i];
                    if (waiter.Source.Task.IsCompleted)
                    {
                        _delayWaiters.RemoveAt(i);
                        continue;
                    }

                    if (waiter.RegisteredAt >= pump)
                    {
                        continue;
                    }

                    waiter.Remaining -= waiter.IgnoreTimeScale ? unscaled : scaled;
                    if (waiter.Remaining <= 1e-5f)
                    {
                        dueDelays.Add(waiter);
                        _delayWaiters.RemoveAt(i);
                    }
                }
            }

            foreach (Action action in posted)
            {
                action();
            }

            for (int i = dueFrames.Count - 1; i >= 0; i--)
            {
                dueFrames[i].Source.TrySetResult(true);
            }

            for (int i = dueDelays.Count - 1; i >= 0; i--)
            {
                dueDelays[i].Source.TrySetResult(true);
            }
        }

        /// <summary>Runs the action now when on the frame thread, else at the next frame's pump.</summary>
        internal static void RunOnMainThread(Action action)
        {
            if (IsMainThread)
            {
                action();
                return;
            }

            lock (_lock)
            {
                _posted.Add(action);
            }
        }

        /// <summary>Wraps a continuation so that it always runs on the frame thread.</summary>
        internal static Action ToMainThread(Action continuation)
        {
            return () => RunOnMainThread(continuation);
        }

        /// <summary>Makes sure the runner that pumps every frame exists (only on the frame thread).</summary>
        internal static void EnsureRunner()
        {
            if (!IsMainThread || _runner != null)
            {
                return;
            }

            _mainThreadId = Thread.CurrentThread.ManagedThreadId;
            var gameObject = new UnityEngine.GameObject("UniTaskPlayerLoopRunner");
            UnityEngine.Object.DontDestroyOnLoad(gameObject);
            _runner = gameObject.AddComponent<PlayerLoopRunner>();
        }

        internal static Task WaitFrame(CancellationToken cancellationToken)
        {
            EnsureRunner();
            var source = NewSource(cancellationToken);
            lock (_lock)
            {
                _frameWaiters.Add(new FrameWaiter { Source = source, RegisteredAt = _pumpCount });
            }
            return source.Task;
        }

        internal static Task WaitSeconds(float seconds, bool ignoreTimeScale, CancellationToken cancellationToken)
        {
            EnsureRunner();
            var source = NewSource(cancellationToken);
            lock (_lock)
            {
                _delayWaiters.Add(new DelayWaiter
                {
                    Source = source,
                    RegisteredAt = _pumpCount,
                    Remaining = seconds,
                    IgnoreTimeScale = ignoreTimeScale,
                });
            }
            return source.Task;
        }

        private static TaskCompletionSource<bool> NewSource(CancellationToken cancellationToken)
        {
            var source = new TaskCompletionSource<bool>();
            if (cancellationToken.CanBeCanceled)
            {
                cancellationToken.Register(() => source.TrySetCanceled(cancellationToken));
            }
            return source;
        }

        private class FrameWaiter
        {
            public TaskCompletionSource<bool> Source;
            public long RegisteredAt;
        }

        private class DelayWaiter
        {
            public TaskCompletionSource<bool> Source;
            public long RegisteredAt;
            public float Remaining;
            public bool IgnoreTimeScale;
        }
    }
}
