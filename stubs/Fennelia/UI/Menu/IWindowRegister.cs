// Replacement for the maker's framework window registration interface.
namespace Fennelia.UI.Menu
{
    public interface IWindowRegister
    {
        void Register(IWindow window);
    }
}
