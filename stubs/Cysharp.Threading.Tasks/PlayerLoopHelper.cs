// Stand-in for UniTask's PlayerLoopHelper: the per-frame pump that runs UniTask continuations on the engine's frame thread.
namespace Cysharp.Threading.Tasks
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// UniTask here is built on System.Threading.Tasks, without a SynchronizationContext.
    /// <see cref="Update"/> runs once per engine frame on the frame thread (the "main thread"): the
    /// first UniTask await creates a hidden runner object (kept across scene loads) whose Update
    /// message calls it, so a host that runs <c>EngineHost.RunFrame</c> needs nothing more. Each pump
    /// runs the continuations that finished on other threads (a file read's await, say) and were
    /// handed back to the frame thread.
    /// Continuations of UniTasks completed on the frame thread run at once, inline, as in UniTask.
    /// Before the first <see cref="Update"/> nothing is handed back: continuations run where they finish.
    /// </summary>
    public static class PlayerLoopHelper
    {
        private static readonly object _lock = new object();
        private static readonly List<Action> _posted = new List<Action>();
        private static int _mainThreadId = -1;
        private static int _lastPumpedFrame = -1;
        private static PlayerLoopRunner _runner;

        /// <summary>True on the frame thread, and anywhere before the first frame.</summary>
        public static bool IsMainThread => _mainThreadId == -1 || Thread.CurrentThread.ManagedThreadId == _mainThreadId;

        /// <summary>Called once per engine frame on the frame thread by the runner.</summary>
        public static void Update()
        {
            if (UnityEngine.Time.frameCount == _lastPumpedFrame)
            {
                return;
            }

            _lastPumpedFrame = UnityEngine.Time.frameCount;
            _mainThreadId = Thread.CurrentThread.ManagedThreadId;

            List<Action> posted;
            lock (_lock)
            {
                posted = new List<Action>(_posted);
                _posted.Clear();
            }

            foreach (Action action in posted)
            {
                action();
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
    }
}
