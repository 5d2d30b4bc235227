/*
 * Holds the active Tool and the previous one, maps between Tool values and ITool instances, and
 * signals when a tool starts or stops.
 */
using System;

namespace SongsOfConquest.LevelEditor
{
	public interface IToolbox
	{
		Action<Tool> OnToolStarted { get; set; }
		Action<Tool> OnToolStopped { get; set; }
		Tool Tool { get; set; }
		Tool PreviousTool { get; }
		ITool GetTool(Tool tool);
		Tool GetToolType(ITool tool);
		void ChangeToPreviousTool();
		void ClearPreviousTool();
	}
}
