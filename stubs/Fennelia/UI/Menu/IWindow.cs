// Replacement for the maker's framework window contract.
namespace Fennelia.UI.Menu
{
    public interface IWindow
    {
        /// <summary>Opened by the window manager when the window is registered.</summary>
        bool ShowFromStart { get; }
        WindowType Type { get; }
        bool IsOpen { get; }
        void Open();
        void Close();
    }
}
