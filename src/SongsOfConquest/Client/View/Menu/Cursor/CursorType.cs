namespace SongsOfConquest.Client.View.Menu.Cursor
{
    /// <summary>
    /// The mouse cursors.
    /// </summary>
    public enum CursorType
    {
        Default,
        Normal,
        DarkMode,
        SelectMapEntity,
    }
}
