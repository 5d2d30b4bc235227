// Replacement for the maker's framework window manager interface (the name is spelled as its callers spell it).
namespace Fennelia.UI.Menu
{
    public interface IWindowManger
    {
        /// <summary>True while Focus has put the other windows away.</summary>
        bool IsFocused { get; }

        T Open<T>() where T : IWindow;
        void Close<T>() where T : IWindow;
        T Get<T>() where T : IWindow;
        bool IsOpen<T>() where T : IWindow;
        void Toggle<T>() where T : IWindow;

        void Focus();
        void UnFocus();
    }
}
