// Stand-in for UniTask's UniTask: an awaitable built on System.Threading.Tasks; its continuations run on the engine frame (see PlayerLoopHelper).
namespace Cysharp.Threading.Tasks
{
    using System;
    using System.Runtime.CompilerServices;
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
                // UniTask's awaiter calls the continuation on the thread that completes the task;
                // this stub wraps it with PlayerLoopHelper.ToMainThread instead.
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
