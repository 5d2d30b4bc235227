/*
 * A labelled input field that keeps its value as text and offers int, uint and float views of it.
 * It also has a character limit, content and line type settings, and a change callback that
 * receives the field.
 */
namespace SongsOfConquest.Client.UI
{
    using System;

    public interface IUITextMeshInputField : IUITransform
    {
        /// <summary>The label.</summary>
        string Text { get; set; }

        string InputFieldValue { get; set; }

        int InputFieldValueInt { get; set; }

        uint InputFieldValueUint { get; }

        float InputFieldValueFloat { get; }

        int CharacterLimit { get; set; }

        Action<IUITextMeshInputField> OnInputFieldChanged { get; set; }

        void SetContentType(InputFieldContentType contentType);

        void SetLineType(InputFieldLineType lineType);

        T GetComponent<T>();
    }
}
