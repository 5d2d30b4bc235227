/*
 * Adds menu controls to the property content area for tab content to draw into. Each Add method
 * creates its control under the configured ContentParent through the menu factory, and text and
 * tooltip keys are turned into localized strings first. The enum dropdown builds its options from
 * the enum's values and converts the picked index back into a value before calling the caller's
 * setter. Clear delegates to the menu factory, and PropertyWindow calls it while also destroying
 * the content parent's children.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using System.Collections.Generic;
    using SongsOfConquest.Client;
    using SongsOfConquest.Client.Menu;
    using SongsOfConquest.Client.Menu.Utils;
    using SongsOfConquest.Client.UI;
    using SongsOfConquest.Common.Localization;

    public class PropertyWindowDrawer : IPropertyWindowDrawer
    {
        private IMenuFactoryCollection _factory;
        private ILocalizationHandler _localization;
        private ILevelEditorFieldFactory _fieldFactory;

        private Settings _settings;

        public PropertyWindowDrawer(Settings settings, IMenuFactoryCollection factory, ILocalizationHandler localization, ILevelEditorFieldFactory fieldFactory)
        {
            _settings = settings;
            _factory = factory;
            _localization = localization;
            _fieldFactory = fieldFactory;
        }

        public ILevelEditorFieldFactory FieldFactory => _fieldFactory;

        /// <summary>
        /// The text is shown as given, with no localization lookup.
        /// </summary>
        public IUITextMesh AddText(string text)
        {
            return _factory.CreateTextMesh(_settings.ContentParent, text);
        }

        public IUIButton AddButton(string textKey, string tooltipKey, Action callback, MenuColor color)
        {
            return _factory.CreateButton(_settings.ContentParent, _localization.GetText(textKey), _localization.GetText(tooltipKey), callback, color);
        }

        public IUISlider AddSlider(string textKey, string tooltipKey, float value, float minValue, float maxValue, Action<float> callback)
        {
            return _factory.CreateSlider(_settings.ContentParent, _localization.GetText(textKey), _localization.GetText(tooltipKey), value, minValue, maxValue, callback);
        }

        public IUIToggle AddToggle(string textKey, string tooltipKey, bool value, Action<bool> callback)
        {
            return _factory.CreateToggle(_settings.ContentParent, _localization.GetText(textKey), _localization.GetText(tooltipKey), value, callback);
        }

        public IUITextMeshDropdown AddTextMeshDropdown(string textKey, string tooltipKey, List<UITextMeshDropdown.Option> options, int value, Action<int> callback)
        {
            return _factory.CreateTextMeshDropdown(_settings.ContentParent, _localization.GetText(textKey), _localization.GetText(tooltipKey), options, value, callback);
        }

        public IUITextMeshDropdown AddTextMeshEnumDropdown<T>(string textKey, string tooltipKey, T currentValue, Action<T> setValue) where T : Enum
        {
            List<UITextMeshDropdown.Option> options = new List<UITextMeshDropdown.Option>();
            int currentIndex = 0;

            // Enum.GetValues orders values by their underlying value, and a dropdown index is a
            // position in that array.
            T[] values = (T[])Enum.GetValues(typeof(T));
            for (int i = 0; i < values.Length; i++)
            {
                T enumValue = values[i];
                // Labels come from keys "Options/" + textKey + "/" + value name; for textKey
                // "Mode" and value Fast, the key is "Options/Mode/Fast".
                options.Add(new UITextMeshDropdown.Option(_localization.GetText("Options/" + textKey + "/" + enumValue.ToString()), null));

                // If currentValue matches no entry, index 0 stays preselected; if several entries
                // share the value, the last matching index wins.
                if (enumValue.Equals(currentValue))
                {
                    currentIndex = i;
                }
            }

            void DrawCallback(int newIndex)
            {
                // The index is mapped back through the same value order; for values A, B, C, index
                // 2 yields C.
                T setValueEnum = (T)Enum.GetValues(typeof(T)).GetValue(newIndex);
                // When setValue is null the choice is ignored.
                setValue?.Invoke(setValueEnum);
            }

            return AddTextMeshDropdown(textKey, tooltipKey, options, currentIndex, DrawCallback);
        }

        public IUITransform AddDivider(int height = 8)
        {
            return _factory.CreateDivider(_settings.ContentParent, height);
        }

        public IUITextMeshInputField AddInputField(string textKey, string tooltipKey, string value)
        {
            // The factory gets a null change callback, so any reaction to edits has to be attached
            // to the returned field.
            return _factory.CreateTextMeshInputField(_settings.ContentParent, _localization.GetText(textKey), _localization.GetText(tooltipKey), value, null);
        }

        public void Clear()
        {
            // Clearing the factory does not destroy the content parent's children; PropertyWindow
            // does that separately.
            _factory.Clear();
        }

        /// <summary>
        /// Filled by the installer with the same content parent that the window and the field
        /// factory use.
        /// </summary>
        public class Settings
        {
            public UITransform ContentParent;
        }
    }
}
