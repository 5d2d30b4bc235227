/*
 * Shows tab content in a property window, clears it, or draws a map entity's properties.
 */
namespace SongsOfConquest.LevelEditor
{
    public interface IPropertyWindow
    {
        void Show(IPropertyWindowContent[] content);

        void ClearWindow();
        
        void DrawProperties(ILevelEditorMapEntity mapEntity, int activeTabIndex=0);
    }
}
