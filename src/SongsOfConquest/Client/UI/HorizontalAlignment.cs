namespace SongsOfConquest.Client.UI
{
    /// <summary>
    /// Horizontal alignment of a text.
    /// </summary>
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right,
        Flush,
    }
}
