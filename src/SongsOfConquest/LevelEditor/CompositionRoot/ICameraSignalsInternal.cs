namespace SongsOfConquest.LevelEditor.CompositionRoot
{
    /// <summary>
    /// Signals the camera controller sends while it moves (stand-in: none are sent).
    /// </summary>
    public interface ICameraSignalsInternal
    {
    }
}
