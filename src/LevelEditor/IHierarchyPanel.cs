/*
 * Refreshes the entry of a single entity in the hierarchy panel.
 */
using SongsOfConquest.LevelEditor;

namespace LevelEditor
{
	public interface IHierarchyPanel
	{
		void RefreshEntity(ILevelEditorMapEntity entity);
	}
}
