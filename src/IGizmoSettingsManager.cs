/*
 * Gets and sets visibility per gizmo type, with OnSettingChanged as the change callback.
 */
using System;

namespace SongsOfConquest.LevelEditor
{
	public interface IGizmoSettingsManager
	{
		Action OnSettingChanged { get; set; }
		bool IsVisible(GizmoDrawType type);
		void SetVisible(GizmoDrawType type, bool visible);
	}
}
