/*
 * Drives a collapsible properties panel, with a toggle for its width, that follows the camera
 * tool's selected entity. Zenject calls Initialize after injection. Initialize subscribes to the
 * button and selection events, clears the property panel resolved from a child GameObjectContext,
 * and hides the body. When the selection changes, the window's GameObject is activated or
 * deactivated, the entity's localized name is written, and the property panel is asked to draw or
 * clear. The collapse state and the width state are separate toggles, and the hover tint follows
 * whichever width icon is current. OnDestroy removes the same five handlers that Initialize adds.
 */
using LevelEditor.UI.EntityPanel;
using SongsOfConquest;
using SongsOfConquest.Client;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.LevelEditor;
using Zenject;

namespace LevelEditor.UI
{
    using System;
    using UnityEngine;

    public class MapEditorPropertiesPanelController : MonoBehaviour, Fennelia.UI.Menu.IWindow
    {
        [SerializeField] private RectTransform     _panelRectTransform;
        [SerializeField] private CanvasGroup       _bodyCanvasGroup;
        [SerializeField] private CanvasGroup       _buttonCanvasGroup;
        [SerializeField] private UIButton          _expandButton;
        [SerializeField] private UIImage           _plusIcon;
        [SerializeField] private UIImage           _minusIcon;
        [SerializeField] private UIButton          _widthExpandButton;
        [SerializeField] private UIImage           _widthExpandIcon;
        [SerializeField] private UIImage           _widthMinimizeIcon;
        [SerializeField] private Color             _expandIconNormalColor;
        [SerializeField] private Color             _expandIconHoverColor;
        [SerializeField] private UITextMesh        _entityName;
        
        /// <summary>
        /// Mirrors whether the body is shown; Show and Hide set it, so it stays in step even when
        /// they are called directly.
        /// </summary>
        private                 bool               isOpen               = false;
        private                 bool               isWide               = false;
        /// <summary>
        /// Not serialized, unlike _expandWidth, so MinimizeWidth always restores 860 whatever width
        /// the prefab started with.
        /// </summary>
        private                 float              _normalWidth         = 860;
        [SerializeField] private float             _expandWidth = 1300;
        /// <summary>
        /// The width icon currently visible, which is the one the hover handlers tint; ExpandWidth
        /// and MinimizeWidth swap it.
        /// </summary>
        private                 UIImage            _activeExpandIcon = null;

        [Inject] private ICameraTool _cameraTool;
        [Inject] private ILocalizationHandler _localizationHandler;

        [Inject]
        private void Initialize()
        {
            _expandButton.OnClicked += HandleExpandClicked;
            _widthExpandButton.OnClicked += HandleWidthExpandClicked;
            _widthExpandButton.OnHoverEnter += HandleWithExpandHoverEnter;
            _widthExpandButton.OnHoverExit += HandleWithExpandHoverExit;
            _cameraTool.OnSelectedEntityChanged += HandleSelectedEntityChanged;

            _activeExpandIcon = _widthExpandIcon;

            // Starts with an empty panel and a dimmed, unclickable expand button until an entity
            // is selected.
            ClearPanel();
            // ShowFromStart is always false, so the body always starts collapsed.
            if (!ShowFromStart) Hide();
        }

        private void OnDestroy()
        {
            _expandButton.OnClicked -= HandleExpandClicked;
            _widthExpandButton.OnClicked -= HandleWidthExpandClicked;
            _widthExpandButton.OnHoverEnter -= HandleWithExpandHoverEnter;
            _widthExpandButton.OnHoverExit -= HandleWithExpandHoverExit;
            _cameraTool.OnSelectedEntityChanged -= HandleSelectedEntityChanged;
        }

        /// <summary>
        /// Also re-enables the expand button; Hide leaves it enabled, so a collapsed panel can be
        /// reopened.
        /// </summary>
        private void Show()
        {
            isOpen = true;
            _bodyCanvasGroup.alpha = 1;
            _bodyCanvasGroup.blocksRaycasts = true;
            _minusIcon.Active = true;
            _plusIcon.Active = false;
            ShowExpandButton();
        }

        private void Hide()
        {
            isOpen = false;
            _bodyCanvasGroup.alpha = 0;
            _bodyCanvasGroup.blocksRaycasts = false;
            _minusIcon.Active = false;
            _plusIcon.Active = true;
        }

        private void HandleExpandClicked()
        {
            // Flipped before Show or Hide, which then assign the same value again.
            isOpen = !isOpen;

            if (isOpen) Show();
            else Hide();
        }

        private T GetPanel<T>() where T : class
        {
            // GetComponentInChildren also checks this GameObject itself, and returns the first
            // context it finds.
            GameObjectContext context = GetComponentInChildren<GameObjectContext>();
            // Checking HasBinding first means a missing context or binding yields null instead of
            // a Resolve failure.
            if (context != null && context.Container.HasBinding<T>())
            {
                return context.Container.Resolve<T>();
            }

            return null;
        }

        private void ClearPanel()
        {
            GetPanel<IPropertyPanel>().ClearWindow();
            HideExpandButton();
        }

        private void HideExpandButton()
        {
            _expandButton.Interactable = false;
            // 0.3 alpha visually marks the button as unavailable while nothing is selected.
            _buttonCanvasGroup.alpha = 0.3f;
        }

        private void ShowExpandButton()
        {
            _expandButton.Interactable = true;
            _buttonCanvasGroup.alpha = 1;
        }

        private void HandleWidthExpandClicked()
        {
            isWide = !isWide;

            // The first click turns isWide from false to true and sets the width to _expandWidth
            // (1300 unless changed in the inspector); the second click restores 860.
            if (isWide) ExpandWidth();
            else MinimizeWidth();
        }

        private void ExpandWidth()
        {
            _widthExpandIcon.Active = false;
            _widthMinimizeIcon.Active = true;
            _activeExpandIcon = _widthMinimizeIcon;
            SetPanelWidth(_expandWidth);
        }

        private void MinimizeWidth()
        {
            _widthExpandIcon.Active = true;
            _widthMinimizeIcon.Active = false;
            _activeExpandIcon = _widthExpandIcon;
            SetPanelWidth(_normalWidth);
        }

        /// <summary>
        /// The button argument is not used.
        /// </summary>
        private void HandleWithExpandHoverEnter(IUIButton a)
        {
            _activeExpandIcon.SpriteColor = _expandIconHoverColor;
        }

        private void HandleWithExpandHoverExit(IUIButton a)
        {
            _activeExpandIcon.SpriteColor = _expandIconNormalColor;
        }

        private void SetPanelWidth(float width)
        {
            // Only the x of sizeDelta changes and the current height is kept; how wide the panel
            // renders also depends on its anchors.
            _panelRectTransform.sizeDelta = new Vector2(width, _panelRectTransform.sizeDelta.y);
        }

        private void HandleSelectedEntityChanged()
        {
            // On deselection the body is collapsed and cleared, the button is dimmed, and the
            // GameObject is then deactivated, which fires OnClosed.
            if (_cameraTool.SelectedEntity == null)
            {
                Hide();
                ClearPanel();
                Close();
                return;
            }
            
            // The GameObject is activated before the name and the properties are filled in.
            Open();
            _entityName.Text = _localizationHandler.GetText(_cameraTool.SelectedEntity.Blueprint.NameKey);
            
            GetPanel<IPropertyPanel>().DrawProperties(_cameraTool.SelectedEntity);
            ShowExpandButton();
            // Show calls ShowExpandButton again, so the button is enabled either way.
            Show();
        }

        /// <summary>
        /// Invoked only from Close, after the GameObject is deactivated.
        /// </summary>
        public Action OnClosed { get; set; }
        public bool   ShowFromStart => false;

        public Fennelia.UI.Menu.WindowType Type => Fennelia.UI.Menu.WindowType.MapEditorProperties;
        /// <summary>
        /// Reflects whether the GameObject is active, not the body's collapse state held in isOpen.
        /// </summary>
        public bool IsOpen => gameObject.activeSelf;

        public void Open()
        {
            gameObject.SetActive(true);
        }

        public void Close()
        {
            gameObject.SetActive(false);
            OnClosed?.Invoke();
        }
    }
}
