namespace SongsOfConquest.Client.View.Menu.Cursor
{
    /// <summary>
    /// Sets the mouse cursor.
    /// </summary>
    public interface ICursorManager
    {
        void SetCursor(CursorType cursorType);

        /// <summary>Goes back to the default cursor.</summary>
        void ClearCursor();
    }
}
