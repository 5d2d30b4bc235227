// Stand-in for UniTask's UniTask: an awaitable built on System.Threading.Tasks; its waits and continuations run on the engine frame (see PlayerLoopHelper).
namespace Cysharp.Threading.Tasks
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;
    using Cysharp.Threading.Tasks.CompilerServices;

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        private readonly Task _task;

        public UniTask(Task task)
        {
            _task = task;
        }

        public static UniTask CompletedTask => default;

        public Task AsTask()
        {
            return _task ?? Task.CompletedTask;
        }

        public Awaiter GetAwaiter()
        {
            return new Awaiter(AsTask());
        }

        public static UniTask<T> FromResult<T>(T value)
        {
            return new UniTask<T>(Task.FromResult(value));
        }

        /// <summary>Resumes at the next frame's pump.</summary>
        public static UniTask Yield(PlayerLoopTiming timing = PlayerLoopTiming.Update, CancellationToken cancellationToken = default)
        {
            return new UniTask(PlayerLoopHelper.WaitFrame(cancellationToken));
        }

        /// <summary>Resumes at the next frame's pump.</summary>
        public static UniTask NextFrame(PlayerLoopTiming timing = PlayerLoopTiming.Update, CancellationToken cancellationToken = default)
        {
            return new UniTask(PlayerLoopHelper.WaitFrame(cancellationToken));
        }

        /// <summary>Resumes at the first frame pump by which the delay has passed in game time.</summary>
        public static UniTask Delay(int millisecondsDelay, bool ignoreTimeScale = false, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update, CancellationToken cancellationToken = default)
        {
            return new UniTask(PlayerLoopHelper.WaitSeconds(millisecondsDelay / 1000f, ignoreTimeScale, cancellationToken));
        }

        /// <summary>Continuations always run on the frame thread (see PlayerLoopHelper).</summary>
        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            private readonly Task _task;

            public Awaiter(Task task)
            {
                _task = task;
            }

            public bool IsCompleted => _task.IsCompleted;

            public void GetResult()
            {
                _task.GetAwaiter().GetResult();
            }

            public void OnCompleted(Action continuation)
            {
                PlayerLoopHelper.EnsureRunner();
                _task.ConfigureAwait(false).GetAwaiter().OnCompleted(PlayerLoopHelper.ToMainThread(continuation));
            }

            public void UnsafeOnCompleted(Action continuation)
            {
                PlayerLoopHelper.EnsureRunner();
                _task.ConfigureAwait(false).GetAwaiter().UnsafeOnCompleted(PlayerLoopHelper.ToMainThread(continuation));
            }
        }
    }
}
