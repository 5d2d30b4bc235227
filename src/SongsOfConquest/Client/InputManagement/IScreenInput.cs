namespace SongsOfConquest.Client.InputManagement
{
    /// <summary>
    /// The pointer buttons over the screen.
    /// </summary>
    public interface IScreenInput
    {
        IPointerInput Primary { get; }

        IPointerInput Secondary { get; }
    }
}
