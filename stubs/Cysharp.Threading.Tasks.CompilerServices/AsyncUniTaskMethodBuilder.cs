// Stand-in for UniTask's async method builder: runs `async UniTask` methods, resuming them on the engine frame thread.
namespace Cysharp.Threading.Tasks.CompilerServices
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;

    /// <summary>
    /// Backs each async UniTask method with a TaskCompletionSource: the method starts
    /// synchronously, each await resumes the boxed state machine through PlayerLoopHelper on the
    /// frame thread, and the result, fault or cancellation completes the source.
    /// </summary>
    public struct AsyncUniTaskMethodBuilder
    {
        private TaskCompletionSource<bool> _source;
        private IStateMachineBox _box;

        public static AsyncUniTaskMethodBuilder Create()
        {
            return default;
        }

        public UniTask Task => new UniTask(Source.Task);

        private TaskCompletionSource<bool> Source => _source ??= new TaskCompletionSource<bool>();

        public void Start<TStateMachine>(ref TStateMachine stateMachine)
            where TStateMachine : IAsyncStateMachine
        {
            stateMachine.MoveNext();
        }

        public void SetStateMachine(IAsyncStateMachine stateMachine)
        {
        }

        public void SetResult()
        {
            Source.TrySetResult(true);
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
            // Resumes on the frame thread, unlike UniTask, whose builder resumes wherever the
            // awaited work completes.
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
                // The source and the box are set on this builder before the state machine (which
                // holds this builder) is copied into the box, so every copy shares them.
                _ = Source;
                var box = new StateMachineBox<TStateMachine>();
                _box = box;
                box.StateMachine = stateMachine;
            }
            return _box;
        }
    }

    /// <summary>Holds a boxed async state machine and resumes it on the frame thread.</summary>
    internal interface IStateMachineBox
    {
        Action MoveNextOnMainThread { get; }
    }

    internal sealed class StateMachineBox<TStateMachine> : IStateMachineBox
        where TStateMachine : IAsyncStateMachine
    {
        public TStateMachine StateMachine;

        public StateMachineBox()
        {
            Action moveNext = () => StateMachine.MoveNext();
            MoveNextOnMainThread = () => PlayerLoopHelper.RunOnMainThread(moveNext);
        }

        public Action MoveNextOnMainThread { get; }
    }
}
