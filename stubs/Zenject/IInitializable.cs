// Replacement for Zenject's IInitializable: bound objects whose Initialize the context's kernel calls once, in binding order.
namespace Zenject
{
    public interface IInitializable
    {
        void Initialize();
    }
}
