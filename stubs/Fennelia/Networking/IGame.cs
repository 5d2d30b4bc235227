// Replacement for the maker's networking framework game session contract.
namespace Fennelia.Networking
{
    public interface IGame
    {
        IGameServer server { get; }
    }
}
