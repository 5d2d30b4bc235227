// Stand-in for UniTask's UniTaskExtensions: Forget (faults go to Debug.LogException).
namespace Cysharp.Threading.Tasks
{
    using System.Threading.Tasks;

    public static class UniTaskExtensions
    {
        /// <summary>Runs the task without awaiting it; a fault is logged, a cancellation ignored.</summary>
        public static void Forget(this UniTask task)
        {
            LogFault(task.AsTask());
        }

        private static void LogFault(Task task)
        {
            task.ContinueWith(
                t => PlayerLoopHelper.RunOnMainThread(() => UnityEngine.Debug.LogException(t.Exception.GetBaseException())),
                TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously);
        }
    }
}
