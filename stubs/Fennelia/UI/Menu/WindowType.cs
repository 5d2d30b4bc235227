// Replacement for the maker's framework window kinds.
namespace Fennelia.UI.Menu
{
    /// <summary>
    /// The kind of a window. For the exclusive kinds (see WindowManager) only one window of the
    /// kind is open at a time.
    /// </summary>
    public enum WindowType
    {
        Standard,
        Normal,
        Primary,
        Singleton,
        Modal,
        Popup,
        Overlay,
        Closeable,
        Passive,
        Persistent,
        Left,
        BottomRightMenu,
        MapEditorProperties,
    }
}
