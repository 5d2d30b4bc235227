using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Outlines entity views and marks the tiles of the selected entity.
	/// </summary>
	public interface IMapEntityHighlightUtility
	{
		void SetOutline(int mapEntityId, Color outlineColor);
		void ClearOutline(int mapEntityId);
		void SetSelectionMarkers(int mapEntityId);
		void ClearSelectionMarkers();
	}
}
