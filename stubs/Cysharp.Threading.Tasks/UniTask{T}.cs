// Stand-in for UniTask's UniTask<T>: an awaitable result built on System.Threading.Tasks whose continuations run on the engine frame thread.
namespace Cysharp.Threading.Tasks
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using Cysharp.Threading.Tasks.CompilerServices;

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder<>))]
    public readonly struct UniTask<T>
    {
        private readonly Task<T> _task;

        public UniTask(Task<T> task)
        {
            _task = task;
        }

        public Task<T> AsTask()
        {
            return _task ?? Task.FromResult(default(T));
        }

        public Awaiter GetAwaiter()
        {
            return new Awaiter(AsTask());
        }

        /// <summary>Continuations always run on the frame thread (see PlayerLoopHelper).</summary>
        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            private readonly Task<T> _task;

            public Awaiter(Task<T> task)
            {
                _task = task;
            }

            public bool IsCompleted => _task.IsCompleted;

            public T GetResult()
            {
                return _task.GetAwaiter().GetResult();
            }

            public void OnCompleted(Action continuation)
            {
                PlayerLoopHelper.EnsureRunner();
                // Real UniTask<T> runs the continuation on the completing thread; this stub routes
                // it through PlayerLoopHelper.ToMainThread.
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
