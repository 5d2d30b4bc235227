// Stand-in for the Unity engine's coroutine scheduler: steps the coroutines of MonoBehaviours on the frame loop.
namespace UnityEngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    internal static class CoroutineRunner
    {
        private static readonly List<Coroutine> _running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine
            {
                Owner = owner,
                Routine = routine,
                StartedFrame = Time.frameCount
            };
            coroutine.Stack.Push(routine);
            _running.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void Stop(MonoBehaviour owner, Coroutine coroutine, IEnumerator routine)
        {
            foreach (Coroutine running in _running.ToArray())
            {
                if (running.Owner == owner && ((coroutine != null && running == coroutine) || (routine != null && running.Routine == routine)))
                {
                    Finish(running);
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine running in _running.ToArray())
            {
                if (ReferenceEquals(running.Owner, owner))
                {
                    Finish(running);
                }
            }
        }

        /// <summary>
        /// Resumes the coroutines whose wait is over: in the update phase all but those waiting for
        /// the end of the frame, in the end-of-frame phase only those.
        /// </summary>
        internal static void Step(bool endOfFrame)
        {
            foreach (Coroutine coroutine in _running.ToArray())
            {
                if (coroutine.Finished)
                {
                    continue;
                }
                if (coroutine.Owner.IsDestroyed || !coroutine.Owner.gameObject.activeInHierarchy)
                {
                    Finish(coroutine);
                    continue;
                }
                bool waitsForEnd = coroutine.Waiting is WaitForEndOfFrame;
                if (endOfFrame != waitsForEnd)
                {
                    continue;
                }
                if (!endOfFrame && coroutine.StartedFrame == Time.frameCount && coroutine.Waiting == null)
                {
                    continue;
                }
                if (coroutine.Waiting is WaitForSeconds && Time.time < coroutine.ResumeTime)
                {
                    continue;
                }
                if (coroutine.Waiting is Coroutine inner && !inner.Finished)
                {
                    continue;
                }
                Advance(coroutine);
            }
        }

        private static void Advance(Coroutine coroutine)
        {
            while (!coroutine.Finished && coroutine.Stack.Count > 0)
            {
                IEnumerator top = coroutine.Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                    Finish(coroutine);
                    return;
                }
                if (!moved)
                {
                    coroutine.Stack.Pop();
                    continue;
                }
                object current = top.Current;
                switch (current)
                {
                    case IEnumerator nested:
                        coroutine.Stack.Push(nested);
                        continue;
                    case Coroutine inner when inner.Finished:
                        continue;
                    case WaitForSeconds wait:
                        coroutine.ResumeTime = Time.time + wait.Seconds;
                        break;
                }
                coroutine.Waiting = current;
                return;
            }
            Finish(coroutine);
        }

        private static void Finish(Coroutine coroutine)
        {
            coroutine.Finished = true;
            coroutine.Stack.Clear();
            _running.Remove(coroutine);
        }
    }
}
