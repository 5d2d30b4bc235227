/*
 * Theme brush: it reads each cell's theme from the map manager, paints it on the renderer at the
 * brush Size, and wraps the collected changes in a DrawThemeCommand that writes them to the map.
 */
namespace SongsOfConquest.LevelEditor
{

using SongsOfConquest.Client.InputManagement;
using UnityEngine;
using Common.Map;

public class DrawThemeTool : DrawValueTool, IDrawThemeTool
{
    private readonly ILevelEditorFacade _facade;
    private readonly IMapManager _mapManager;

    public DrawThemeTool(
        ILevelEditorFacade facade,
        IInputManager input,
        IMirrorMode mirrorMode,
        IMapManager mapManager)
        :base(facade, input, mirrorMode)
    {
        _facade = facade;
        _mapManager = mapManager;
    }

    public override bool CanFurtherVariations { get { return false; } }

    protected override int GetValue(Vector2Int point)
    {
        return _mapManager.GetTheme(point);
    }

    protected override void Draw(Vector2Int point, int value)
    {
        _facade.Render.DrawTheme(point, value, Size);
    }

    protected override void Erase(Vector2Int point)
    {
        // Erasing paints theme 0.
        _facade.Render.DrawTheme(point, 0, Size);
    }

    protected override Utils.IEditorCommand CreateCommand(System.Collections.Generic.Dictionary<Vector2Int, ValuePair> list)
    {
        return new DrawThemeCommand(_mapManager, list);
    }
}

}
