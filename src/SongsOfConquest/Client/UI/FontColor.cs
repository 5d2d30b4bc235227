namespace SongsOfConquest.Client.UI
{
    /// <summary>
    /// The text colours of the interface.
    /// </summary>
    public enum FontColor
    {
        Default,
        Text,
        LightGray,
        Yellow,
    }
}
