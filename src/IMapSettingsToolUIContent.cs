/*
 * Describes one settings tab: a name key and a visibility flag, with initialize, draw, clear and
 * apply-changes calls.
 */
namespace SongsOfConquest.LevelEditor
{
    public interface IMapSettingsToolUIContent
    {
        string NameKey { get; }
        bool IsVisible { get; }
        void Initialize();
        void Draw(MapSettingsToolUI mapSettingsMenu);
        void Clear();
        void ApplyChanges();
    }
}
