namespace SongsOfConquest.Client.UI
{
    /// <summary>
    /// Vertical alignment of a text.
    /// </summary>
    public enum VerticalAlignment
    {
        Top,
        Middle,
    }
}
