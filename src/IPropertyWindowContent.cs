/*
 * Describes one property tab: a name key, a Draw call that uses a panel drawer, and Clear.
 */
namespace SongsOfConquest.LevelEditor
{
    public interface IPropertyWindowContent
    {
        string NameKey { get; }
        void Draw(IPropertyPanelDrawer drawer);
        void Clear();
    }
}
