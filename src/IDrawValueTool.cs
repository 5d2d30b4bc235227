/*
 * Describes drawing tool state: the value to paint, a brush size, a DrawMode and a variations
 * toggle. CanFurtherVariations gates that toggle, and OnToolChanged is its change callback.
 */
using System;

namespace SongsOfConquest.LevelEditor
{
	public interface IDrawValueTool : ITool, Fennelia.Utilities.IState
	{
		Action OnToolChanged { get; set; }

		int Value { get; set; }

		int Size { get; set; }

		DrawMode Mode { get; set; }

		bool CanFurtherVariations { get; }

		bool FurtherVariations { get; set; }
	}
}
