/*
 * Writes stored water values into the map manager, one point at a time.
 */
namespace SongsOfConquest.LevelEditor
{

using Common.Map;
using System.Collections.Generic;
using UnityEngine;

public class DrawWaterCommand : DrawValueCommand
{
	public DrawWaterCommand(IMapManager mapManager, Dictionary<Vector2Int, ValuePair> list)
    :base(mapManager, list)
    {
    }

    protected override void ApplyValue(Vector2Int point, int value)
    {
        // -1 is mapped to 0 so the byte cast can't wrap it to 255.
        if (value == -1) value = 0;
   		_mapManager.SetWater(point, (byte)value);
    }
}

}
