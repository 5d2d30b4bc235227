/*
 * Water brush: it reads water values from the map manager, then paints and erases them on the
 * renderer using the brush Size and the FurtherVariations setting. It wraps the collected changes
 * in a DrawWaterCommand that writes them to the map.
 */
namespace SongsOfConquest.LevelEditor
{

using SongsOfConquest.Client.InputManagement;
using UnityEngine;
using Common.Map;

public class DrawWaterTool : DrawValueTool, IDrawWaterTool
{
    private readonly ILevelEditorFacade _facade;
    private readonly IMapManager _mapManager;

    public DrawWaterTool(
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
    /// This brush accepts further variations and passes them to the renderer.
    /// </summary>
    public override bool CanFurtherVariations { get { return true; } }

    protected override int GetValue(Vector2Int point)
    {
        return _mapManager.GetWater(point);
    }

    protected override void Draw(Vector2Int point, int value)
    {
        _facade.Render.DrawWater(point, value, Size, FurtherVariations);
    }

    protected override void Erase(Vector2Int point)
    {
        // Erasing paints water value 0 and keeps the FurtherVariations setting.
        _facade.Render.DrawWater(point, 0, Size, FurtherVariations);
    }

    protected override Utils.IEditorCommand CreateCommand(System.Collections.Generic.Dictionary<Vector2Int, ValuePair> list)
    {
        return new DrawWaterCommand(_mapManager, list);
    }
}

}
