// Replacement for the maker's framework handle of a posted sound event.
namespace Fennelia.Sound
{
    public interface IEventController
    {
        void Stop();
    }
}
