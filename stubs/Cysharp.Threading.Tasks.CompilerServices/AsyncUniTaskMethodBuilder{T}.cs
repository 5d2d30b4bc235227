// Stand-in for UniTask's async method builder of UniTask<T>: runs `async UniTask<T>` methods, resuming them on the engine frame thread.
namespace Cysharp.Threading.Tasks.CompilerServices
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;

    public struct AsyncUniTaskMethodBuilder<T>
    {
        private TaskCompletionSource<T> _source;
        private IStateMachineBox _box;

        public static AsyncUniTaskMethodBuilder<T> Create()
        {
            return default;
        }

        public UniTask<T> Task => new UniTask<T>(Source.Task);

        private TaskCompletionSource<T> Source => _source ??= new TaskCompletionSource<T>();

        public void Start<TStateMachine>(ref TStateMachine stateMachine)
            where TStateMachine : IAsyncStateMachine
        {
            stateMachine.MoveNext();
        }

        public void SetStateMachine(IAsyncStateMachine stateMachine)
        {
        }

        public void SetResult(T result)
        {
            Source.TrySetResult(result);
        }

        public void SetException(Exception exception)
        {
            if (exception is OperationCanceledException canceled)
            {
                Source.TrySetCanceled(canceled.CancellationToken);
                return;
            }
            Source.TrySetException(exception);
        }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion
            where TStateMachine : IAsyncStateMachine
        {
            // UniTask's own builder resumes the method on whichever thread completes the awaited
            // task. This stub instead resumes it through the box's MoveNextOnMainThread, on both
            // await paths.
            awaiter.OnCompleted(GetBox(ref stateMachine).MoveNextOnMainThread);
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion
            where TStateMachine : IAsyncStateMachine
        {
            awaiter.UnsafeOnCompleted(GetBox(ref stateMachine).MoveNextOnMainThread);
        }

        private IStateMachineBox GetBox<TStateMachine>(ref TStateMachine stateMachine)
            where TStateMachine : IAsyncStateMachine
        {
            if (_box == null)
            {
                PlayerLoopHelper.EnsureRunner();
                // See AsyncUniTaskMethodBuilder: set before the copy so every copy shares them.
                _ = Source;
                var box = new StateMachineBox<TStateMachine>();
                _box = box;
                box.StateMachine = stateMachine;
            }
            return _box;
        }
    }
}
