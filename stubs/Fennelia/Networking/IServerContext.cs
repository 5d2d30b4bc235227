// Replacement for the maker's networking framework service lookup of a game server.
namespace Fennelia.Networking
{
    public interface IServerContext
    {
        T GetInstance<T>();
    }
}
