/*
 * Tile-type brush: it reads types from the map manager, paints them on the renderer at the brush
 * Size, and wraps the collected changes in a DrawTileCommand that writes them to the map.
 */
namespace SongsOfConquest.LevelEditor
{

using SongsOfConquest.Client.InputManagement;
using UnityEngine;
using Common.Map;

public class DrawTileTool : DrawValueTool, IDrawTileTool
{
    private readonly ILevelEditorFacade _facade;
    private readonly IMapManager _mapManager;

    public DrawTileTool(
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
        return _mapManager.GetType(point);
    }

    protected override void Draw(Vector2Int point, int value)
    {
        _facade.Render.DrawType(point, value, Size);
    }

    protected override void Erase(Vector2Int point)
    {
        // Erasing paints type 1, not 0, which matches DrawTileCommand mapping -1 to 1.
        _facade.Render.DrawType(point, 1, Size);
    }

    protected override Utils.IEditorCommand CreateCommand(System.Collections.Generic.Dictionary<Vector2Int, ValuePair> list)
    {
        return new DrawTileCommand(_mapManager, list);
    }
}

}
