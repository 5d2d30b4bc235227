namespace SongsOfConquest.Client.UI
{
    using System;
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// A button with a text and an icon. A left click (<see cref="OnPointerClick"/> or
    /// <see cref="Click"/>) calls <see cref="OnClicked"/> while the button is active and
    /// interactable.
    /// </summary>
    public class UIButton : UITransform, IUIButton, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, IDisposable
    {
        public Action OnClicked { get; set; }

        public Action<IUIButton> OnHoverEnter { get; set; }

        public Action<IUIButton> OnHoverExit { get; set; }

        public string Text { get; set; } = string.Empty;

        public Color TextColor { get; set; } = Color.white;

        public Sprite Sprite { get; set; }

        /// <summary>Clicks the button, as a left click on it does.</summary>
        public void Click()
        {
            if (Active && Interactable)
            {
                OnClicked?.Invoke();
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData == null || eventData.button == PointerEventData.InputButton.Left)
            {
                Click();
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            OnHoverEnter?.Invoke(this);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            OnHoverExit?.Invoke(this);
        }

        /// <summary>Sizes the button to its sprite (layout stand-in: nothing to compute).</summary>
        public void SetNativeSize()
        {
        }

        /// <summary>Drops every handler.</summary>
        public void Dispose()
        {
            OnClicked = null;
            OnHoverEnter = null;
            OnHoverExit = null;
        }
    }
}
