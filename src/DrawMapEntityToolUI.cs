/*
 * Steps the map-entity tool's Value between blueprint ids taken from _currentBlueprints. Neither
 * direction does anything while that list is null or when no id lies beyond the current Value.
 */
namespace SongsOfConquest.LevelEditor
{

using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Localization;
using System.Linq;
using System.Collections.Generic;

public class DrawMapEntityToolUI : DrawValueToolUI
{
    private IDrawMapEntityTool _tool;
    private List<IMapEntityBlueprint> _currentBlueprints;
    
    public DrawMapEntityToolUI(
        IDrawMapEntityTool tool,
        IToolbox toolbox,
        ILevelEditorHotkeys hotkeys,
        ILocalizationHandler localization)
        :base(tool, toolbox, hotkeys, localization)
    {
        _tool = tool;
    }

    protected override Tool GetTool()
    {
        return Tool.DrawMapEntity;
    }

    protected override void PreviousValue()
    {
        if(_currentBlueprints == null) return;
        // Takes the leading run of ids below Value and keeps the last one: with ids 3, 5, 9 in
        // ascending order and Value 5, this gives 3.
        var blueprint = _currentBlueprints.TakeWhile(x => x.Id < _tool.Value).LastOrDefault();
        if(blueprint != null)
        {
            _tool.Value = blueprint.Id;
        }
    }

    protected override void NextValue()
    {
        if(_currentBlueprints == null) return;
        // Walks the list from the end while ids exceed Value and keeps the last one met: with ids
        // 3, 5, 9 and Value 5, this gives 9.
        var blueprint = _currentBlueprints.ToArray().Reverse().TakeWhile(x => x.Id > _tool.Value).LastOrDefault();
        if(blueprint != null)
        {
            _tool.Value = blueprint.Id;
        }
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
