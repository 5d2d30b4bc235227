// Replacement for the maker's framework task processor interface: promises that complete on later frames.
using System;
using System.Collections;

namespace Fennelia.Utilities
{
    public interface IAsyncTaskProcessor
    {
        /// <summary>Completes after the given number of frames have passed.</summary>
        Async WaitForNextFrame(int frames = 1);

        /// <summary>Completes once the clock has advanced by the given number of seconds.</summary>
        Async Delay(float seconds, ITime time);

        /// <summary>Runs the routines one after another on the frame loop, then calls onComplete.</summary>
        void Process(IEnumerator[] routines, Action onComplete);
    }
}
