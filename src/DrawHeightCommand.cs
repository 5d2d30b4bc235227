/*
 * Writes stored elevation values into the map manager, one point at a time.
 */
namespace SongsOfConquest.LevelEditor
{

using Common.Map;
using System.Collections.Generic;
using UnityEngine;

public class DrawHeightCommand : DrawValueCommand
{
	public DrawHeightCommand(IMapManager mapManager, Dictionary<Vector2Int, ValuePair> list)
    :base(mapManager, list)
    {
    }

    protected override void ApplyValue(Vector2Int point, int value)
    {
        // Maps -1 to 0 so the byte cast doesn't wrap it to 255.
        if (value == -1) value = 0;
   		_mapManager.SetElevation(point, (byte)value);
    }
}

}
