/*
 * Standalone-decoration brush: it reads values from the map manager, then paints and erases them
 * on the renderer using the brush Size and the FurtherVariations setting. It wraps the per-point
 * changes in a DrawStandaloneDecorationCommand for the map.
 */
namespace SongsOfConquest.LevelEditor
{

using SongsOfConquest.Client.InputManagement;
using UnityEngine;
using Common.Map;

public class DrawStandaloneDecorationTool : DrawValueTool, IDrawStandaloneDecorationTool
{
    private readonly ILevelEditorFacade _facade;
    private readonly IMapManager _mapManager;

    public DrawStandaloneDecorationTool(
        ILevelEditorFacade facade,
        IInputManager input,
        IMirrorMode mirrorMode,
        IMapManager mapManager)
        :base(facade, input, mirrorMode)
    {
        _facade = facade;
        _mapManager = mapManager;
    }

    /// <summary>
    /// This brush accepts further variations and passes them through to the renderer on every draw
    /// and erase.
    /// </summary>
    public override bool CanFurtherVariations { get { return true; } }

    protected override int GetValue(Vector2Int point)
    {
        return _mapManager.GetStandaloneDecoration(point);
    }

    protected override void Draw(Vector2Int point, int value)
    {
        _facade.Render.DrawStandaloneDecoration(point, value, Size, FurtherVariations);
    }

    protected override void Erase(Vector2Int point)
    {
        // Erasing paints value 0 and still passes the FurtherVariations setting.
        _facade.Render.DrawStandaloneDecoration(point, 0, Size, FurtherVariations);
    }

    protected override Utils.IEditorCommand CreateCommand(System.Collections.Generic.Dictionary<Vector2Int, ValuePair> list)
    {
        return new DrawStandaloneDecorationCommand(_mapManager, list);
    }
}

}
