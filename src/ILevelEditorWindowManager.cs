/*
 * Opens, closes and checks level editor windows by window type, and fetches a class-typed object
 * from an open window.
 */
namespace SongsOfConquest.LevelEditor
{
    public interface ILevelEditorWindowManager
    {
        void OpenWindow(LevelEditorWindowType type);

        void CloseWindow(LevelEditorWindowType type);

        bool IsWindowOpen(LevelEditorWindowType windowType);

        T GetFromOpenWindow<T>(LevelEditorWindowType windowType) where T : class;
    }
}
