/*
 * Declares the element factory that menus use. Each method builds one element under parent, sets
 * its label, tooltip and starting value, and hooks callback to later changes.
 */
namespace SongsOfConquest.Client.Menu.Utils
{
    using System;
    using System.Collections.Generic;
    using SongsOfConquest.Client.UI;

    /// <summary>
    /// Builds interface elements under a parent and wires their callbacks.
    /// </summary>
    public interface IMenuFactoryCollection
    {
        IUITransform CreateVerticalLayout(IUITransform parent, float spacing = 0f);

        IUITransform CreateHorizontalLayout(IUITransform parent, float spacing = 0f);

        IUITextMesh CreateTextMesh(IUITransform parent, string text);

        /// <summary>
        /// The color argument defaults to MenuColor.Default.
        /// </summary>
        IUIButton CreateButton(IUITransform parent, string text, string tooltip, Action callback, MenuColor color = MenuColor.Default);

        IUIToggle CreateToggle(IUITransform parent, string text, string tooltip, bool value, Action<bool> callback);

        IUISlider CreateSlider(IUITransform parent, string text, string tooltip, float value, float minValue, float maxValue, Action<float> callback);

        /// <summary>
        /// value is an index into options, and the callback gets the newly chosen index.
        /// </summary>
        IUITextMeshDropdown CreateTextMeshDropdown(IUITransform parent, string text, string tooltip, List<UITextMeshDropdown.Option> options, int value, Action<int> callback);

        /// <summary>
        /// The callback receives the input field itself whenever it changes.
        /// </summary>
        IUITextMeshInputField CreateTextMeshInputField(IUITransform parent, string text, string tooltip, string value, Action<IUITextMeshInputField> callback);

        /// <summary>
        /// The divider's height defaults to 16.
        /// </summary>
        IUITransform CreateDivider(IUITransform parent, float height = 16f);

        IUIListView CreateListView(IUITransform parent);

        /// <summary>Destroys every element this factory made.</summary>
        void Clear();
    }
}
