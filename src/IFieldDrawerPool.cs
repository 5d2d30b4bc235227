/*
 * Pooled spawner for the three widget kinds that field drawers use: dropdowns, text input fields
 * and toggles. Each Spawn call takes a menu factory, a parent, label text, a tooltip, a start
 * value and a callback. Each widget kind has a matching Despawn call that hands the widget back.
 */
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using System;
using System.Collections.Generic;

namespace SongsOfConquest.LevelEditor
{
    public interface IFieldDrawerPool
    {
        IUITextMeshDropdown SpawnTextMeshDropdown(IMenuFactoryCollection menuFactory, IUITransform parent, string text, string tooltip, List<UITextMeshDropdown.Option> options, int startValue, Action<int> callback);
        void DespawnTextMeshDropdown(IUITextMeshDropdown dropdown);
        /// <summary>
        /// Unlike the dropdown and toggle callbacks, the input-field callback receives the widget
        /// itself rather than a value.
        /// </summary>
        IUITextMeshInputField SpawnTextMeshInputField(IMenuFactoryCollection menuFactory, IUITransform parent, string text, string tooltip, string value, Action<IUITextMeshInputField> callback);
        void DespawnTextMeshInputField(IUITextMeshInputField inputField);
        IUIToggle SpawnToggle(IMenuFactoryCollection menuFactory, IUITransform parent, string text, string tooltip, bool startValue, Action<bool> callback);
        void DespawnToggle(IUIToggle toggle);
    }
}
