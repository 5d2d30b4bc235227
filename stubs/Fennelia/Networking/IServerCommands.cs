// Replacement for the maker's networking framework request processor of a game server.
namespace Fennelia.Networking
{
    public interface IServerCommands
    {
        void ProcessServerRequest(object request);
    }
}
