/*
 * Places controls and dividers into a property panel. Most take a text key, a tooltip key, an
 * initial value and a change callback, and hand back the created UI element. Clear removes what
 * was added, and FieldFactory gives drawn content access to the field factory.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using System.Collections.Generic;
    using SongsOfConquest.Client;
    using SongsOfConquest.Client.Menu;
    using SongsOfConquest.Client.UI;

    public interface IPropertyWindowDrawer
    {
        ILevelEditorFieldFactory FieldFactory { get; }
        IUITextMesh AddText(string text);

        IUIButton AddButton(string textKey, string tooltipKey, Action callback, MenuColor color);

        IUISlider AddSlider(string textKey, string tooltipKey, float value, float minValue, float maxValue, Action<float> callback);

        IUIToggle AddToggle(string textKey, string tooltipKey, bool value, Action<bool> callback);

        IUITextMeshDropdown AddTextMeshDropdown(string textKey, string tooltipKey, List<UITextMeshDropdown.Option> options, int value, Action<int> callback);

        /// <summary>
        /// Works with enum values directly, so the caller receives the chosen value rather than a
        /// dropdown index.
        /// </summary>
        IUITextMeshDropdown AddTextMeshEnumDropdown<T>(string textKey, string tooltipKey, T currentValue, Action<T> setValue) where T : Enum;

        IUITransform AddDivider(int height = 8);

        IUITextMeshInputField AddInputField(string textKey, string tooltipKey, string value);

        void Clear();
    }
}
