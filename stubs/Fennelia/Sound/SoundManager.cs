// Stand-in for the maker's framework sound manager: posting an event plays nothing and returns a handle.
using UnityEngine;

namespace Fennelia.Sound
{
    public class SoundManager
    {
        public static SoundManager Instance { get; } = new SoundManager();

        public IEventController PostEvent(string eventKey, GameObject emitter)
        {
            return new EventController();
        }

        private class EventController : IEventController
        {
            public void Stop()
            {
            }
        }
    }
}
