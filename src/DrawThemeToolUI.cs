/*
 * Steps the theme tool's Value through indices of the cartography manifest's theme array, from 0
 * to its last index. A language change re-runs Show while the theme tool is current.
 */
namespace SongsOfConquest.LevelEditor
{

using Common.Localization;
using UnityEngine;
using Fennelia.Cartography;

public class DrawThemeToolUI : DrawValueToolUI
{
    private IDrawThemeTool _tool;
    private IThemeVisualManifest[] _themes;
    
    public DrawThemeToolUI(
        IDrawThemeTool tool,
        IToolbox toolbox,
        ILevelEditorHotkeys hotkeys,
        ICartographyVisualManifest cartographyManifest,
        ILocalizationHandler localization)
        :base(tool, toolbox, hotkeys, localization)
    {
        _tool = tool;
        // The array's Length is read on every step up to set the upper bound.
        _themes = cartographyManifest.AllThemes;
    }

    protected override Tool GetTool()
    {
        return Tool.DrawTheme;
    }

    protected override void PreviousValue()
    {
        _tool.Value = Mathf.Max(0, _tool.Value - 1);
    }

    protected override void NextValue()
    {
        // With 5 themes, Value 4 stays 4 when stepping up.
        _tool.Value = Mathf.Min(_themes.Length - 1, _tool.Value + 1);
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
        // Refreshes only while the theme tool is the toolbox's current tool.
        if(CurrentTool == Tool.DrawTheme)
        {
            Show();
        }
    }
}

}
