/*
 * Value-stepping UI for the custom-type tool: the previous-value hotkey lowers the tool's Value,
 * and a language change re-runs Show while this tool is active.
 */
namespace SongsOfConquest.LevelEditor
{

using Common.Localization;
using UnityEngine;

public class DrawCustomTypeToolUI : DrawValueToolUI
{
    private IDrawCustomTypeTool _tool;
    
    public DrawCustomTypeToolUI(
        IDrawCustomTypeTool tool,
        IToolbox toolbox,
        ILevelEditorHotkeys hotkeys,
        ILocalizationHandler localization)
        :base(tool, toolbox, hotkeys, localization)
    {
        _tool = tool;
    }

    protected override Tool GetTool()
    {
        return Tool.DrawCustomType;
    }

    protected override void PreviousValue()
    {
        // Steps down by one but never below 1, so 1 stays 1 and 3 becomes 2.
        _tool.Value = Mathf.Max(
            1, 
            _tool.Value - 1
            );
    }

    protected override void NextValue()
    {
    
    }

    protected override void Show()
    {
    }

    protected override void HandleToolChanged()
    {
    }

    protected override void Hide()
    {
    }

    protected override void HandleLanguageChanged()
    {
        // Refreshes only when the toolbox's current tool is this one.
        if(CurrentTool == Tool.DrawCustomType)
        {
            Show();
        }
    }
}

}
