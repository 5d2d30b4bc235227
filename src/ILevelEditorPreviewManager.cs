/*
 * Receives the hovered tile, an over-UI flag and a preview state, like the cursor and highlight
 * managers.
 */
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public interface ILevelEditorPreviewManager
    {
		void SetCurrentTile(Vector2Int currentTile, bool isCurrentlyOverUI);
		void SetState(LevelEditorPreviewManager.State state);
	}
}
