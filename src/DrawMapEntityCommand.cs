/*
 * Applies stored entity ids per point. A value of 0 or less removes the entity at the point. A
 * positive value creates an entity with that blueprint id and adds it only if
 * DrawMapEntityTool.CanDraw accepts its blocking footprint.
 */
namespace SongsOfConquest.LevelEditor
{

using UnityEngine;
using System.Collections.Generic;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Utils;

public class DrawMapEntityCommand : DrawValueCommand
{
    private ILevelEditorMapEntityCache _mapEntityCache;
    private ILevelEditorFacade _facade;

    public DrawMapEntityCommand(Dictionary<Vector2Int, ValuePair> list, ILevelEditorMapEntityCache mapEntityCache, ILevelEditorFacade facade, IMapManager mapManager)
    :base(mapManager, list)
    {
        _mapEntityCache = mapEntityCache;
        _facade = facade;
    }

    protected override void ApplyValue(Vector2Int point, int value)
    {
        if(value <= 0)
        {
            _facade.MapEntities.RemoveAt(point);
            return;
        }

        // The value is cast to ushort and used as the blueprint id.
        var entity = _facade.MapEntities.Create(point, (ushort)value);
        var result = DrawMapEntityTool.CanDraw(point, entity.GetLocalBlockingPoints(), _mapEntityCache, _facade.CurrentContext);
        if(result.Success == true)
        {
            _facade.MapEntities.Add(entity);
        }
    }
}

}
