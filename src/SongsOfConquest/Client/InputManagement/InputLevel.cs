namespace SongsOfConquest.Client.InputManagement
{
    /// <summary>
    /// Priority of an input callback, lowest first. A key press goes only to the callbacks of the
    /// highest level that has one for its action, so a window or dialog takes a key before the
    /// bindings below it; RAW bindings get what nothing above them claims.
    /// </summary>
    public enum InputLevel
    {
        RAW = 0,
        Global = 1,
        UI = 2,
        Window = 3,
        WINDOW_LAYERS = 4,
        Menu = 5,
        Dialog = 7,
    }
}
