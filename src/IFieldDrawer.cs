/*
 * Draws the UI for one field container, through calls to set the container, create from a menu
 * factory, refresh with a show flag, and destroy.
 */
using SongsOfConquest.Client.Menu.Utils;

namespace SongsOfConquest.LevelEditor
{
    public interface IFieldDrawer
    {
        void SetContainer(IFieldContainer container);
        void Create(IMenuFactoryCollection menuFactory);
        void Refresh(bool shouldShow);
        void Destroy();
    }
}
