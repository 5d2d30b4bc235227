// Replacement for Zenject's IMemoryPool: the mark of a pool type that BindMemoryPool accepts.
namespace Zenject
{
    public interface IMemoryPool
    {
    }
}
