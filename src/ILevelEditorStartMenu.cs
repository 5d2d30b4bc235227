/*
 * Start menu that can be shown or hidden.
 */
namespace SongsOfConquest.LevelEditor
{
    public interface ILevelEditorStartMenu
    {
        void Show();
        void Hide();
    }
}
