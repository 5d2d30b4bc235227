// Replacement for the maker's framework task processor: runs on the frame loop as a Zenject ITickable (ticked once per frame).
using System;
using System.Collections;
using System.Collections.Generic;
using Zenject;

namespace Fennelia.Utilities
{
    /// <summary>
    /// Completes frame waits and delays and steps queued routines, once per Tick. Bound with
    /// BindInterfacesAndSelfTo, so the container's tickable manager calls Tick every frame.
    /// Work added during a Tick is first looked at on the next Tick.
    /// </summary>
    public class AsyncTaskProcessor : IAsyncTaskProcessor, ITickable
    {
        private class FrameWait
        {
            public int FramesLeft;
            public Async Async;
        }

        private class DelayWait
        {
            public float SecondsLeft;
            public ITime Time;
            public Async Async;
        }

        private class RoutineJob
        {
            public Queue<IEnumerator> Routines;
            public Stack<IEnumerator> Running = new Stack<IEnumerator>();
            public Action OnComplete;
        }

        private readonly List<FrameWait> _frameWaits = new List<FrameWait>();
        private readonly List<DelayWait> _delays = new List<DelayWait>();
        private readonly List<RoutineJob> _jobs = new List<RoutineJob>();

        public Async WaitForNextFrame(int frames = 1)
        {
            var wait = new FrameWait { FramesLeft = Math.Max(1, frames), Async = new Async() };
            _frameWaits.Add(wait);
            return wait.Async;
        }

        public Async Delay(float seconds, ITime time)
        {
            var wait = new DelayWait { SecondsLeft = seconds, Time = time, Async = new Async() };
            _delays.Add(wait);
            return wait.Async;
        }

        public void Process(IEnumerator[] routines, Action onComplete)
        {
            _jobs.Add(new RoutineJob { Routines = new Queue<IEnumerator>(routines ?? Array.Empty<IEnumerator>()), OnComplete = onComplete });
        }

        public void Tick()
        {
            if (_frameWaits.Count > 0)
            {
                var due = new List<Async>();
                foreach (FrameWait wait in _frameWaits.ToArray())
                {
                    wait.FramesLeft--;
                    if (wait.FramesLeft <= 0)
                    {
                        _frameWaits.Remove(wait);
                        due.Add(wait.Async);
                    }
                }

                foreach (Async async in due)
                {
                    async.Complete();
                }
            }

            if (_delays.Count > 0)
            {
                var due = new List<Async>();
                foreach (DelayWait wait in _delays.ToArray())
                {
                    wait.SecondsLeft -= wait.Time != null ? wait.Time.DeltaTime : UnityEngine.Time.deltaTime;
                    if (wait.SecondsLeft <= 0f)
                    {
                        _delays.Remove(wait);
                        due.Add(wait.Async);
                    }
                }

                foreach (Async async in due)
                {
                    async.Complete();
                }
            }

            foreach (RoutineJob job in _jobs.ToArray())
            {
                if (Step(job))
                {
                    _jobs.Remove(job);
                    job.OnComplete?.Invoke();
                }
            }
        }

        /// <summary>
        /// Advances the job by one yield. A yielded IEnumerator runs nested before its parent
        /// continues. Returns true when every routine of the job has finished.
        /// </summary>
        private static bool Step(RoutineJob job)
        {
            while (true)
            {
                if (job.Running.Count == 0)
                {
                    if (job.Routines.Count == 0)
                    {
                        return true;
                    }

                    job.Running.Push(job.Routines.Dequeue());
                }

                IEnumerator current = job.Running.Peek();
                if (current == null || !current.MoveNext())
                {
                    job.Running.Pop();
                    continue;
                }

                if (current.Current is IEnumerator nested)
                {
                    job.Running.Push(nested);
                }

                return false;
            }
        }
    }
}
