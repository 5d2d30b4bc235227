/*
 * Connects a value-drawing tool to its panel. Initialize subscribes to language, toolbox, tool and
 * hotkey events, and Dispose removes the same subscriptions and hides the panel. Subclasses build
 * the actual controls and decide how next and previous values step. The base shows or hides the
 * panel when its own tool starts or stops, maps the picker hotkey to Pick mode, and translates the
 * size dropdown index into a brush size from a fixed table. ValuePair holds the before and after
 * value of one cell.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public abstract class DrawValueToolUI : IInitializable, IDisposable
    {
        private IDrawValueTool _tool;
        private IToolbox _toolbox;
        private ILevelEditorHotkeys _hotkeys;
        protected ILocalizationHandler _localization;

        protected Tool CurrentTool => _toolbox.Tool;

        public DrawValueToolUI(IDrawValueTool tool,
            IToolbox toolbox,
            ILevelEditorHotkeys hotkeys,
            ILocalizationHandler localization)
        {
            _tool = tool;
            _toolbox = toolbox;
            _hotkeys = hotkeys;
            _localization = localization;
        }

        public void Initialize()
        {
            _localization.OnLanguageChanged += HandleLanguageChanged;

            _toolbox.OnToolStarted += HandleToolStarted;
            _toolbox.OnToolStopped += HandleToolStopped;

            _tool.OnToolChanged += HandleToolChanged;
            _hotkeys.OnNextValue += NextValue;
            _hotkeys.OnPreviousValue += PreviousValue;
            _hotkeys.OnPicker += HandlePicker;

            // Runs both handlers once so the controls match the current language and tool settings
            // before any event fires.
            HandleLanguageChanged();
            HandleToolChanged();
        }

        public void Dispose()
        {
            _localization.OnLanguageChanged -= HandleLanguageChanged;

            _toolbox.OnToolStarted -= HandleToolStarted;
            _toolbox.OnToolStopped -= HandleToolStopped;

            _tool.OnToolChanged -= HandleToolChanged;
            _hotkeys.OnNextValue -= NextValue;
            _hotkeys.OnPreviousValue -= PreviousValue;
            _hotkeys.OnPicker -= HandlePicker;
            Hide();
        }

        protected abstract Tool GetTool();
        protected abstract void PreviousValue();
        protected abstract void NextValue();

        protected abstract void Show();
        protected abstract void HandleToolChanged();
        protected abstract void Hide();
        protected abstract void HandleLanguageChanged();

        private void HandleToolStarted(Tool tool)
        {
            // Toolbox events fire for every tool, so each panel reacts only to the tool it
            // represents.
            if (tool == GetTool())
            {
                Show();
            }
        }

        private void HandleToolStopped(Tool tool)
        {
            if (tool == GetTool())
            {
                Hide();
            }
        }

        private void HandlePicker(bool active)
        {
            // The picker hotkey switches to Pick while it is held and back to Draw when it reports
            // false.
            _tool.Mode = active ? DrawMode.Pick : DrawMode.Draw;
        }

        protected void PopulateSizeDropdown(IUITextMeshDropdown dropdown)
        {
            var options = new List<UITextMeshDropdown.Option>();

            for (int i = 0; i < _sizes.Length; i++)
            {
                options.Add(new UITextMeshDropdown.Option(_sizes[i].ToString(), "", null, null));
            }

            dropdown.SetDropdownOptions(options);

            // A size of 0 is treated as unset and replaced with the first entry, 1.
            if (_tool.Size == 0)
            {
                _tool.Size = _sizes[0];
            }
        }

        protected void OnSizeDropdown(int value)
        {
            // Dropdown indexes match positions in _sizes because PopulateSizeDropdown adds one
            // option per entry in order. For example, index 8 selects 16.
            _tool.Size = _sizes[value];
        }

        static readonly int[] _sizes = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 16, 32 };
    }

    /// <summary>
    /// Holds the value of one cell before and after a stroke. It is serializable so
    /// DrawValueCommand can store it in a serialized array.
    /// </summary>
    [Serializable]
    public struct ValuePair
    {
        public ValuePair(int before, int after)
        {
            Before = before;
            After = after;
        }

        public int Before;
        public int After;
    }
}
