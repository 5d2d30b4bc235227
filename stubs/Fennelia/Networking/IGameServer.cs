// Replacement for the maker's networking framework server side of a game session.
namespace Fennelia.Networking
{
    public interface IGameServer
    {
        IServerCommands Commands { get; }
        IServerContext Context { get; }
    }
}
