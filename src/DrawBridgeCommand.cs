/*
 * Command that writes bridge values into map cells. A value of -1 is stored as 0, each value is
 * narrowed to a byte, and any bridge above 0 also sets that cell's water to 0.
 */
using SongsOfConquest.Common.Map;
using SongsOfConquest.Utils;
using UnityEngine;
using System.Collections.Generic;

namespace SongsOfConquest.LevelEditor
{
	public class DrawBridgeCommand : DrawValueCommand
	{
		public DrawBridgeCommand(IMapManager mapManager, Dictionary<Vector2Int, ValuePair> list)
			: base(mapManager, list)
		{
		}

		protected override void ApplyValue(Vector2Int point, int value)
		{
			if (value == -1)
				value = 0;

			_mapManager.SetBridge(point, (byte)value);
			if (value > 0)
			{
				_mapManager.SetWater(point, 0);
			}
		}
	}
}
