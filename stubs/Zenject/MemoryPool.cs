// Replacement for Zenject's MemoryPool (no parameter): Spawn reuses or makes an item, then Reinitialize.
namespace Zenject
{
    public class MemoryPool<TValue> : MemoryPoolBase<TValue>
    {
        public TValue Spawn()
        {
            TValue item = GetInternal();
            Reinitialize(item);
            return item;
        }

        protected virtual void Reinitialize(TValue item)
        {
        }
    }
}
