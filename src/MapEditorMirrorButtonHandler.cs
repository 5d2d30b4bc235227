/*
 * Toggles a mirror-mode menu GameObject when the button is clicked, and hides it when the pointer
 * leaves a separate hit area. It also sets the button's icon and a localized tooltip. Event
 * subscriptions are made in Start and removed in OnDestroy.
 */
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Client.Menu.Tooltip;
using SongsOfConquest.Client.UI;
using UnityEngine;
using Zenject;

public class MapEditorMirrorButtonHandler : MonoBehaviour
{
    [SerializeField] private UIButton _button;
    [SerializeField] private GameObject _mirrorModeMenu;
    [SerializeField] private UIButton _hitArea;
    [SerializeField] private UIImage _icon;

    [Inject] private ILocalizationHandler _localizationHandler;

    /// <summary>
    /// Kept in step with the menu's visibility by every handler, so a toggle after a close opens
    /// the menu again.
    /// </summary>
    private bool isOpen;

    #region Unity

    private void Start()
    {
        _button.OnClicked += HandleToggleMirrorMenu;
        _hitArea.OnHoverExit += HandleClose;
    }

    private void OnDestroy()
    {
        _button.OnClicked -= HandleToggleMirrorMenu;
        _hitArea.OnHoverExit -= HandleClose;
    }

    #endregion

    #region Event Handling

    public void HandleToggleMirrorMenu()
    {
        isOpen = !isOpen;
        if (isOpen)
            Show();
        else
            Hide();
    }

    /// <summary>
    /// This overload matches the OnHoverExit event signature and ignores the button argument.
    /// </summary>
    private void HandleClose(IUIButton obj)
    {
        isOpen = false;
        Hide();
    }

    public void HandleClose()
    {
        isOpen = false;
        Hide();
    }

    #endregion

    public void SetIcon(Sprite sprite, string localisationKey)
    {
        _icon.Sprite = sprite;
        // The tooltip text is resolved from the key once, at this call, through the injected
        // localization handler.
        _button.Tooltip = new TooltipDescription(_localizationHandler.GetText(localisationKey));
    }

    private void Show()
    {
        _mirrorModeMenu.SetActive(true);
    }

    private void Hide()
    {
        _mirrorModeMenu.SetActive(false);
    }
}
