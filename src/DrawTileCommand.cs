/*
 * Writes stored tile types into the map manager, one point at a time.
 */
namespace SongsOfConquest.LevelEditor
{

using Common.Map;
using System.Collections.Generic;
using UnityEngine;

public class DrawTileCommand : DrawValueCommand
{
	public DrawTileCommand(IMapManager mapManager, Dictionary<Vector2Int, ValuePair> list)
    :base(mapManager, list)
    {
    }

    protected override void ApplyValue(Vector2Int point, int value)
    {
        // Here -1 becomes 1 instead of 0, the same value DrawTileTool.Erase paints.
        if (value == -1) value = 1;
   		_mapManager.SetType(point, (byte)value);
    }
}

}
