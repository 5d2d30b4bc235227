/*
 * Steps the standalone-decoration tool's Value one at a time, between 1 and the brush count the
 * render manifest reports when this object is built.
 */
namespace SongsOfConquest.LevelEditor
{

using Common.Localization;
using UnityEngine;

public class DrawStandaloneDecorationToolUI : DrawValueToolUI
{   
    private readonly IDrawStandaloneDecorationTool _tool;
    private int _minIndex = 1;
    private int _maxIndex;

    public DrawStandaloneDecorationToolUI(
        IDrawStandaloneDecorationTool tool,
        IToolbox toolbox,
        ILevelEditorHotkeys hotkeys,
        ILocalizationHandler localization,
        ILevelEditorFacade facade)
        :base(tool, toolbox, hotkeys, localization)
    {
        _tool = tool;
        // The count is copied once here, so later changes to the manifest are not seen.
        _maxIndex = facade.Render.manifest.standaloneDecorationBrushesCount;
    }

    protected override Tool GetTool()
    {
        return Tool.DrawStandaloneDecoration;
    }

    protected override void PreviousValue()
    {
        // With Value 1, stepping down keeps it at 1.
        _tool.Value = Mathf.Max(_minIndex, _tool.Value - 1);
    }

    protected override void NextValue()
    {  
        // With a brush count of 6, Value 6 stays 6 when stepping up.
        _tool.Value = Mathf.Min(_maxIndex, _tool.Value + 1);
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
