/*
 * Builds a popup of check boxes, one Add at a time. The first Add also creates the close button,
 * which then stays for as long as the popup exists. Each toggle is set to its starting value
 * without notifying and reports only later changes to its own handler. Clear removes just the
 * toggles, and Close hides the popup and then raises OnClosed.
 */
namespace SongsOfConquest.Client.Adventure.Menu.Lobby
{
    using System;
    using System.Collections.Generic;
    using SongsOfConquest.Client.UI;

    /// <summary>
    /// A popup of check boxes with a close button.
    /// </summary>
    public class UIMultiSelectionPopup : UITransform, IUIMultiSelectionPopup
    {
        private readonly List<UIToggle> _toggles = new List<UIToggle>();
        private UIButton _closeButton;

        public Action OnClosed { get; set; }

        public void Add(string text, string tooltip, bool value, bool interactable, Action<bool> onChanged)
        {
            EnsureCloseButton();
            var toggle = UIElementBuilder.Create<UIToggle>("Toggle: " + text, this);
            toggle.Text = text;
            toggle.SetTooltip(tooltip);
            toggle.SetToggleWithoutNotify(value);
            toggle.Interactable = interactable;
            // Reads ToggleValue when the change happens, so the handler gets the new state.
            toggle.OnToggleValueChanged += () => onChanged?.Invoke(toggle.ToggleValue);
            _toggles.Add(toggle);
        }

        public void Clear()
        {
            foreach (var toggle in _toggles)
            {
                toggle.Destroy();
            }

            _toggles.Clear();
        }

        /// <summary>
        /// The close button calls this too. OnClosed runs after the popup is already hidden.
        /// </summary>
        public void Close()
        {
            Active = false;
            OnClosed?.Invoke();
        }

        private void EnsureCloseButton()
        {
            if (_closeButton != null)
            {
                return;
            }

            _closeButton = UIElementBuilder.Create<UIButton>("Close", this);
            _closeButton.OnClicked += Close;
        }
    }
}
