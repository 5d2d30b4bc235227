/*
 * Builder handed to toolbar content for adding image buttons and text dropdowns, each with a
 * tooltip key. A dropdown starts at the option index passed in.
 */
using SongsOfConquest.Client.UI;
using System.Collections.Generic;

namespace SongsOfConquest.LevelEditor
{
	public interface IDynamicToolbarUIDrawer
	{
		IUIButton AddImageButton(DynamicToolbarUIDrawer.ButtonImage image, string tooltipKey);

		IUITextMeshDropdown AddTextMeshDropdown(string tooltipKey, List<UITextMeshDropdown.Option> options, int indexValue);
	}
}
