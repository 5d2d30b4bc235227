/*
 * Value-stepping UI for the tile tool: the previous-value hotkey lowers Value, and a language
 * change re-runs Show while the tile tool is current.
 */
namespace SongsOfConquest.LevelEditor
{

using Common.Localization;
using UnityEngine;

public class DrawTileToolUI : DrawValueToolUI
{
    private IDrawTileTool _tool;
    
    public DrawTileToolUI(
        IDrawTileTool tool,
        IToolbox toolbox,
        ILevelEditorHotkeys hotkeys,
        ILocalizationHandler localization)
        :base(tool, toolbox, hotkeys, localization)
    {
        _tool = tool;
    }

    protected override Tool GetTool()
    {
        return Tool.DrawTile;
    }

    protected override void PreviousValue()
    {
        // Steps down but not below 1, so 1 stays 1 and 4 becomes 3.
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
        if(CurrentTool == Tool.DrawTile)
        {
            Show();
        }
    }
}

}
