/*
 * Callbacks for the next-value and previous-value hotkeys, and for the picker with a flag.
 */
using System;

namespace SongsOfConquest.LevelEditor
{
	public interface ILevelEditorHotkeys
	{
		Action OnNextValue { get; set; }
		Action OnPreviousValue { get; set; }
		Action<bool> OnPicker { get; set; }
	}
}
