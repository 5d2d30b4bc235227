// Replacement for Zenject's ITickable: bound objects whose Tick the context's kernel calls every frame, in binding order.
namespace Zenject
{
    public interface ITickable
    {
        void Tick();
    }
}
