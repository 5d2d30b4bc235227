/*
 * Identifies the editor windows by fixed explicit values; no member has value 2.
 */
namespace SongsOfConquest.LevelEditor
{
    public enum LevelEditorWindowType
    {
        Minimap = 1,
        MapEntityProperty = 3,
        ContentPicker = 4,
        RandomEventsWindow =5,
        UploadToModIO = 6
    }
}
