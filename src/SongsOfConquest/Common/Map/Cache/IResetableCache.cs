namespace SongsOfConquest.Common.Map.Cache
{
    /// <summary>
    /// A cache that can drop everything it holds.
    /// </summary>
    public interface IResetableCache
    {
        void Reset();
    }
}
