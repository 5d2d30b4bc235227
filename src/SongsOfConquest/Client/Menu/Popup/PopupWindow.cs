namespace SongsOfConquest.Client.Menu.Popup
{
    using System;
    using SongsOfConquest.Client.UI;
    using UnityEngine;

    /// <summary>
    /// A popup on top of the interface with a header, a message, an optional input field and up to
    /// three buttons. A button answers it and closes it.
    /// </summary>
    public class PopupWindow : UITransform
    {
        private Action<int, string> _onAnswer;
        private int _cancelIndex;

        public UITextMesh Header { get; private set; }

        public UITextMesh Message { get; private set; }

        /// <summary>The input field; null unless the popup asks for text.</summary>
        public UITextMeshInputField InputField { get; private set; }

        /// <summary>The buttons, in the order they were given.</summary>
        public UIButton[] Buttons { get; private set; }

        /// <summary>
        /// Makes a popup; <paramref name="cancelIndex"/> is the button that <see cref="Cancel"/>
        /// presses.
        /// </summary>
        public static PopupWindow Create(string header, string message, string inputValue, string[] buttons, int cancelIndex, Action<int, string> onAnswer)
        {
            var popup = UIElementBuilder.Create<PopupWindow>("Popup", (Transform)null);
            popup._onAnswer = onAnswer;
            popup._cancelIndex = cancelIndex;
            popup.Header = UIElementBuilder.Create<UITextMesh>("Header", popup);
            popup.Header.Text = header ?? string.Empty;
            popup.Message = UIElementBuilder.Create<UITextMesh>("Message", popup);
            popup.Message.Text = message ?? string.Empty;
            popup.Message.WordWrapping = true;
            if (inputValue != null)
            {
                popup.InputField = UIElementBuilder.Create<UITextMeshInputField>("Input", popup);
                popup.InputField.SetTextWithoutNotify(inputValue);
            }

            popup.Buttons = new UIButton[buttons.Length];
            for (int i = 0; i < buttons.Length; i++)
            {
                int index = i;
                var button = UIElementBuilder.Create<UIButton>("Button: " + buttons[i], popup);
                button.Text = buttons[i];
                button.OnClicked += () => popup.Answer(index);
                popup.Buttons[i] = button;
            }

            return popup;
        }

        /// <summary>Presses the first button.</summary>
        public void Confirm()
        {
            Answer(0);
        }

        /// <summary>Presses the cancel button.</summary>
        public void Cancel()
        {
            Answer(_cancelIndex);
        }

        /// <summary>Answers with the button at <paramref name="index"/> and closes.</summary>
        public void Answer(int index)
        {
            var onAnswer = _onAnswer;
            _onAnswer = null;
            if (onAnswer == null)
            {
                return;
            }

            Destroy();
            onAnswer(index, InputField != null ? InputField.InputFieldValue : string.Empty);
        }
    }
}
