/*
 * Shows content tabs, clears the window, or draws an entity's properties, starting at tab 0 by
 * default.
 */
using SongsOfConquest.LevelEditor;

namespace LevelEditor
{
	public interface IPropertyPanel
	{
		void Show(IPropertyWindowContent[] content);

		void ClearWindow();

		void DrawProperties(ILevelEditorMapEntity mapEntity, int activeTabIndex = 0);
	}
}
