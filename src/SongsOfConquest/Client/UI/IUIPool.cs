namespace SongsOfConquest.Client.UI
{
    /// <summary>
    /// A pool of interface elements.
    /// </summary>
    public interface IUIPool<T>
    {
        T Spawn();

        void Despawn(T item);
    }
}
