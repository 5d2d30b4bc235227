/*
 * Receives the hovered tile, a flag for whether the pointer is over UI, and a cursor state.
 */
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public interface ILevelEditorCursorManager
    {
		void SetCurrentTile(Vector2Int currentTile, bool isCurrentlyOverUI);
		void SetState(LevelEditorCursorManager.State state);
	}
}
