/*
 * Receives the hovered tile, an over-UI flag and a highlight state, with the same shape as the
 * cursor manager.
 */
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public interface ILevelEditorHighlightManager
    {
		void SetCurrentTile(Vector2Int currentTile, bool isCurrentlyOverUI);
		void SetState(LevelEditorHighlightManager.State state);
	}
}
