// Replacement for Zenject's ILateTickable: bound objects whose LateTick the context's kernel calls every frame after the updates.
namespace Zenject
{
    public interface ILateTickable
    {
        void LateTick();
    }
}
