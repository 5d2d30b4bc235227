/*
 * Effect painting tool built on DrawValueTool. It reads a cell's current effect value from the map
 * manager and previews strokes through the facade's renderer. The changed cells are then handed
 * over as a DrawEffectCommand.
 */
using SongsOfConquest.Common.Map;
using SongsOfConquest.Utils;
using UnityEngine;
using Zenject;
using System.Collections.Generic;

namespace SongsOfConquest.LevelEditor
{
	public class DrawEffectTool : DrawValueTool, IDrawEffectTool
	{
		private readonly ILevelEditorFacade _facade;
		private readonly IMapManager _mapManager;

		public DrawEffectTool(ILevelEditorFacade facade, SongsOfConquest.Client.InputManagement.IInputManager input, IMirrorMode mirrorMode, IMapManager mapManager)
			: base(facade, input, mirrorMode)
		{
			_facade = facade;
			_mapManager = mapManager;
		}

		public override bool CanFurtherVariations => true;

		protected override int GetValue(Vector2Int point)
		{
			return _mapManager.GetEffect(point);
		}

		protected override void Draw(Vector2Int point, int value)
		{
			// The preview passes both Size and FurtherVariations, so it matches the brush
			// settings. Erase makes the same call with value 0.
			_facade.Render.DrawEffect(point, value, this.Size, this.FurtherVariations);
		}

		protected override void Erase(Vector2Int point)
		{
			_facade.Render.DrawEffect(point, 0, this.Size, this.FurtherVariations);
		}

		protected override IEditorCommand CreateCommand(Dictionary<Vector2Int, ValuePair> list)
		{
			return new DrawEffectCommand(_mapManager, list);
		}
	}
}
