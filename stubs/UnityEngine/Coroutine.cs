// Stand-in for UnityEngine's Coroutine: a running routine the engine stand-in steps on the frame loop.
namespace UnityEngine
{
    using System.Collections;
    using System.Collections.Generic;

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal object Waiting;
        internal float ResumeTime;
        internal int StartedFrame;
        internal bool Finished;

        internal Coroutine()
        {
        }
    }
}
