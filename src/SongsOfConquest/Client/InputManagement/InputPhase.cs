namespace SongsOfConquest.Client.InputManagement
{
    /// <summary>
    /// When a callback fires: the frame its key goes down, the frame it goes up, or every frame
    /// while it is held.
    /// </summary>
    public enum InputPhase
    {
        Down,
        Up,
        Held,
    }
}
