/*
 * A labelled on/off element whose change callback takes no arguments.
 */
namespace SongsOfConquest.Client.UI
{
    using System;

    public interface IUIToggle : IUITransform
    {
        string Text { get; set; }

        bool ToggleValue { get; set; }

        Action OnToggleValueChanged { get; set; }
    }
}
