/*
 * Steps the effect tool's Value up and down, from 1 to the effect brush count that the render
 * manifest reports when this object is built.
 */
namespace SongsOfConquest.LevelEditor
{

using Common.Localization;
using UnityEngine;

public class DrawEffectToolUI : DrawValueToolUI
{   
    private readonly IDrawEffectTool _tool;
    private int _minIndex = 1;
    private int _maxIndex;

    public DrawEffectToolUI(
        IDrawEffectTool tool,
        IToolbox toolbox,
        ILevelEditorHotkeys hotkeys,
        ILocalizationHandler localization,
        ILevelEditorFacade facade)
        :base(tool, toolbox, hotkeys, localization)
    {
        _tool = tool;
        // The count is copied once here, so a later change to the manifest is not seen.
        _maxIndex = facade.Render.manifest.effectBrushCount;
    }

    protected override Tool GetTool()
    {
        return Tool.DrawEffect;
    }

    protected override void PreviousValue()
    {
        // Clamped at _minIndex, so Value never steps below 1.
        _tool.Value = Mathf.Max(_minIndex, _tool.Value - 1);
    }

    protected override void NextValue()
    {  
        // Clamped at the top: with a count of 4, Value 4 stays 4 and 3 becomes 4.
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
