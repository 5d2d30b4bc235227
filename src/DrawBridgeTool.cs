/*
 * Bridge painting tool built on DrawValueTool. It reads a cell's current bridge value from the map
 * manager and previews drawing and erasing through the facade's renderer at the tool's Size. The
 * changed cells are then packed into a DrawBridgeCommand.
 */
using SongsOfConquest.Common.Map;
using SongsOfConquest.Utils;
using UnityEngine;
using Zenject;
using System.Collections.Generic;

namespace SongsOfConquest.LevelEditor
{
	public class DrawBridgeTool : DrawValueTool, IDrawBridgeTool
	{
		private readonly ILevelEditorFacade _facade;
		private readonly IMapManager _mapManager;

		public DrawBridgeTool(ILevelEditorFacade facade, SongsOfConquest.Client.InputManagement.IInputManager input, IMirrorMode mirrorMode, IMapManager mapManager)
			: base(facade, input, mirrorMode)
		{
			_facade = facade;
			_mapManager = mapManager;
		}

		/// <summary>
		/// This reports true to the base tool, although this class itself never reads
		/// FurtherVariations.
		/// </summary>
		public override bool CanFurtherVariations => true;

		protected override int GetValue(Vector2Int point)
		{
			return _mapManager.GetBridge(point);
		}

		protected override void Draw(Vector2Int point, int value)
		{
			_facade.Render.DrawBridge(point, value, this.Size);
		}

		protected override void Erase(Vector2Int point)
		{
			// Erasing previews value 0, the same value DrawBridgeCommand stores when it receives
			// -1.
			_facade.Render.DrawBridge(point, 0, this.Size);
		}

		protected override IEditorCommand CreateCommand(Dictionary<Vector2Int, ValuePair> list)
		{
			return new DrawBridgeCommand(_mapManager, list);
		}
	}
}
