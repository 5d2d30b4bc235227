// Stand-in for UniTask's PlayerLoopTiming: the frame phase a task resumes in (here every continuation resumes in the one per-frame pump).
namespace Cysharp.Threading.Tasks
{
    public enum PlayerLoopTiming
    {
        Update = 8,
    }
}
