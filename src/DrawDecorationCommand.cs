/*
 * Command that writes decoration values into map cells. A value of -1 is stored as 0, and each
 * value is narrowed to a byte before it is passed to the map manager.
 */
using SongsOfConquest.Common.Map;
using SongsOfConquest.Utils;
using UnityEngine;
using System.Collections.Generic;

namespace SongsOfConquest.LevelEditor
{
	public class DrawDecorationCommand : DrawValueCommand
	{
		public DrawDecorationCommand(IMapManager mapManager, Dictionary<Vector2Int, ValuePair> list)
			: base(mapManager, list)
		{
		}

		protected override void ApplyValue(Vector2Int point, int value)
		{
			if (value == -1)
				value = 0;

			_mapManager.SetDecoration(point, (byte)value);
		}
	}
}
