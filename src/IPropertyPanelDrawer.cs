/*
 * Gives property content access to the field factory and a way to clear the drawn fields.
 */
namespace SongsOfConquest.LevelEditor
{
    public interface IPropertyPanelDrawer
    {
        ILevelEditorFieldFactory FieldFactory { get; }
        void Clear();
    }
}
