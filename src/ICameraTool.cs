/*
 * Defines a camera tool that can be enabled or disabled and tracks one selected map entity. It
 * exposes OnSelectedEntityChanged as a callback for selection changes.
 */
using System;

namespace SongsOfConquest.LevelEditor
{
	public interface ICameraTool : ITool, Fennelia.Utilities.IState
	{
		void Disable();

		void Enable();

		ILevelEditorMapEntity SelectedEntity { get; }

		Action OnSelectedEntityChanged { get; set; }

		void SelectMapEntity(ILevelEditorMapEntity entity);

		void DeselectMapEntity();
	}
}
