/*
 * Elevation brush: it reads heights from the map manager, paints them on the renderer at the brush
 * Size, and turns the gathered per-point changes into a DrawHeightCommand that writes them to the
 * map.
 */
namespace SongsOfConquest.LevelEditor
{

using SongsOfConquest.Client.InputManagement;
using UnityEngine;
using Common.Map;

public class DrawHeightTool : DrawValueTool, IDrawHeightTool
{
    private readonly ILevelEditorFacade _facade;
    private readonly IMapManager _mapManager;

    public DrawHeightTool(
        ILevelEditorFacade facade,
        IInputManager input,
        IMirrorMode mirrorMode,
        IMapManager mapManager)
        :base(facade, input, mirrorMode)
    {
        _facade = facade;
        _mapManager = mapManager;
        // The brush starts at height 2 instead of the base default.
        this.Value = 2;
    }

    public override bool CanFurtherVariations { get { return false; } }

    protected override int GetValue(Vector2Int point)
    {
        return _mapManager.GetElevation(point);
    }

    protected override void Draw(Vector2Int point, int value)
    {
        _facade.Render.DrawElevation(point, value, Size);
    }

    protected override void Erase(Vector2Int point)
    {
        // Erasing paints height 0.
        _facade.Render.DrawElevation(point, 0, Size);
    }

    protected override Utils.IEditorCommand CreateCommand(System.Collections.Generic.Dictionary<Vector2Int, ValuePair> list)
    {
        return new DrawHeightCommand(_mapManager, list);
    }
}

}
