namespace SongsOfConquest.Client.UI
{
    /// <summary>
    /// The colour scheme of a menu button.
    /// </summary>
    public enum MenuColor
    {
        Default,
    }
}
