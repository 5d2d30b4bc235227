// Stand-in for UniTask's UniTaskCompletionSource: a UniTask completed by hand.
namespace Cysharp.Threading.Tasks
{
    using System.Threading;
    using System.Threading.Tasks;

    public class UniTaskCompletionSource
    {
        private readonly TaskCompletionSource<bool> _source = new TaskCompletionSource<bool>();

        public UniTask Task => new UniTask(_source.Task);

        public bool TrySetResult()
        {
            return _source.TrySetResult(true);
        }

        public bool TrySetCanceled(CancellationToken cancellationToken = default)
        {
            return _source.TrySetCanceled(cancellationToken);
        }
    }
}
