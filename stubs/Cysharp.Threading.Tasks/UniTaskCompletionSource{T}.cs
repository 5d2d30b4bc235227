// Stand-in for UniTask's UniTaskCompletionSource<T>: a UniTask<T> completed by hand.
namespace Cysharp.Threading.Tasks
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    public class UniTaskCompletionSource<T>
    {
        private readonly TaskCompletionSource<T> _source = new TaskCompletionSource<T>();

        public UniTask<T> Task => new UniTask<T>(_source.Task);

        public bool TrySetResult(T result)
        {
            return _source.TrySetResult(result);
        }

        public bool TrySetException(Exception exception)
        {
            return _source.TrySetException(exception);
        }

        public bool TrySetCanceled(CancellationToken cancellationToken = default)
        {
            return _source.TrySetCanceled(cancellationToken);
        }
    }
}
