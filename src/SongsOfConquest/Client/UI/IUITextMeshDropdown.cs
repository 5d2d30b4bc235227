/*
 * A labelled dropdown whose chosen option is an index into the list given to SetDropdownOptions.
 * Its change callback takes no arguments, so handlers must read DropdownValue themselves.
 */
namespace SongsOfConquest.Client.UI
{
    using System;
    using System.Collections.Generic;

    public interface IUITextMeshDropdown : IUITransform
    {
        /// <summary>The label.</summary>
        string Text { get; set; }

        /// <summary>The index of the chosen option.</summary>
        int DropdownValue { get; set; }

        Action OnDropdownValueChanged { get; set; }

        void SetDropdownOptions(List<UITextMeshDropdown.Option> options);
    }
}
