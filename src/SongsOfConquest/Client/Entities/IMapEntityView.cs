namespace SongsOfConquest.Client.Entities
{
    /// <summary>
    /// The view of one placed map entity.
    /// </summary>
    public interface IMapEntityView
    {
        MapEntityWorldTransform WorldTransform { get; }
    }
}
