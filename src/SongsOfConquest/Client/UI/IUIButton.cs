/*
 * Adds a settable click callback to a UI transform.
 */
namespace SongsOfConquest.Client.UI
{
    using System;

    public interface IUIButton : IUITransform
    {
        Action OnClicked { get; set; }
    }
}
