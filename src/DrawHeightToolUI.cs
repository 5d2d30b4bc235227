/*
 * Cycles the height tool's Value through 0 to 7 with the previous and next hotkeys, wrapping at
 * both ends.
 */
namespace SongsOfConquest.LevelEditor
{

using Common.Localization;

public class DrawHeightToolUI : DrawValueToolUI
{
    private IDrawHeightTool _tool;
    
    public DrawHeightToolUI(
        IDrawHeightTool tool,
        IToolbox toolbox,
        ILevelEditorHotkeys hotkeys,
        ILocalizationHandler localization)
        :base(tool, toolbox, hotkeys, localization)
    {
        _tool = tool;
    }

    protected override Tool GetTool()
    {
        return Tool.DrawHeight;
    }

    protected override void PreviousValue()
    {
        _tool.Value--;
        // Wraps around: stepping down from 0 gives -1, which becomes 7.
        if(_tool.Value < 0) _tool.Value = 7;
    }

    protected override void NextValue()
    {
        _tool.Value++;
        // Wraps around: stepping up from 7 gives 8, which becomes 0.
        if(_tool.Value >= 8) _tool.Value = 0;
    }

    protected override void Show()
    {
    }

    protected override void Hide()
    {
    }

    protected override void HandleToolChanged()
    {
    }

    protected override void HandleLanguageChanged()
    {
    }
}

}
