/*
 * Drives a hierarchy side panel that is both collapsible and width-resizable, and that also acts
 * as an IWindow. It tracks two separate states: body visibility through Show and Hide (alpha,
 * raycasts, plus/minus icons), and GameObject activity through Open and Close. The expand button
 * flips body visibility and stores that choice in PlayerPrefs. Camera-tool selection events drive
 * the rest: selecting an entity hides and deactivates the panel. Clearing the selection
 * reactivates it and restores the body if the stored choice says expanded. Before each change, the
 * previously selected entity is refreshed in the hierarchy panel resolved from a child Zenject
 * context.
 */
using System;
using SongsOfConquest.Client.UI;
using Fennelia.UI.Menu;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.LevelEditor;
using UnityEngine;
using Zenject;

namespace LevelEditor.UI
{
    public class MapEditorHierarchyPanelController : MonoBehaviour, IWindow
    {
        [SerializeField] private RectTransform _panelRectTransform;
        [SerializeField] private CanvasGroup _bodyCanvasGroup;
        [SerializeField] private CanvasGroup _buttonCanvasGroup;
        [SerializeField] private UIButton _expandButton;
        [SerializeField] private UIImage _plusIcon;
        [SerializeField] private UIImage _minusIcon;
        [SerializeField] private UIButton _widthExpandButton;
        [SerializeField] private UIImage _widthExpandIcon;
        [SerializeField] private UIImage _widthMinimizeIcon;
        [SerializeField] private Color _expandIconNormalColor;
        [SerializeField] private Color _expandIconHoverColor;
        [SerializeField] private UITextMesh _titleText;

        /// <summary>
        /// Tracks whether the body is shown, which is separate from the IsOpen property that
        /// reports whether the GameObject is active.
        /// </summary>
        private bool isOpen;
        private bool isWide;

        private UIImage _activeExpandIcon;

        /// <summary>
        /// Not serialized, so the narrow width is fixed in code, while the wide width can be set in
        /// the inspector.
        /// </summary>
        private float _normalWidth = 860;
        [SerializeField] private float _expandWidth = 1300;

        // Persist user intent: whether they had expanded the panel
        private bool _wasExpandedWithIntent = true;
        /// <summary>
        /// PlayerPrefs stores the choice as an int, 1 for expanded and 0 for collapsed.
        /// </summary>
        private string _wasExpandedWithIntentKey = "LevelEditor.Hierarchy.WasExpandedWithIntent";


        [Inject]
        private ICameraTool _cameraTool;

        [Inject]
        private ILocalizationHandler _localizationHandler;

        private ILevelEditorMapEntity _previouslySelectedEntity;

        // --- Lifecycle ---

        [Inject]
        private void Initialize()
        {
            _expandButton.OnClicked += HandleExpandClicked;
            _widthExpandButton.OnClicked += HandleWidthExpandClicked;
            _widthExpandButton.OnHoverEnter += HandleWithExpandHoverEnter;
            _widthExpandButton.OnHoverExit += HandleWithExpandHoverExit;

            // Subscribed here and removed in OnDestroy, so selection changes drive the panel for
            // as long as it exists.
            _cameraTool.OnSelectedEntityChanged += HandleSelectedEntityChanged;

            // The panel starts narrow, so hover tinting starts on the expand icon.
            _activeExpandIcon = _widthExpandIcon;

            // Restore persisted intent
            _wasExpandedWithIntent = PlayerPrefs.GetInt(_wasExpandedWithIntentKey, 1) == 1;

            // ShowFromStart returns true, so startup follows the stored choice. A value of 1,
            // which is also the default when the key is absent, shows the body, and 0 hides it.
            ShowExpandButton();
            if (!ShowFromStart)
            {
                HideExpandButton();
                this.Hide();
            }
            else if (_wasExpandedWithIntent)
            {
                this.Show();
            }
            else
            {
                this.Hide();
            }
        }

        /// <summary>
        /// Removes every handler added in Initialize, so the buttons and camera tool hold no
        /// callbacks into a destroyed object.
        /// </summary>
        private void OnDestroy()
        {
            _expandButton.OnClicked -= HandleExpandClicked;
            _widthExpandButton.OnClicked -= HandleWidthExpandClicked;
            _widthExpandButton.OnHoverEnter -= HandleWithExpandHoverEnter;
            _widthExpandButton.OnHoverExit -= HandleWithExpandHoverExit;

            _cameraTool.OnSelectedEntityChanged -= HandleSelectedEntityChanged;
        }

        // --- Private methods ---

        private void Show()
        {
            isOpen = true;
            _bodyCanvasGroup.alpha = 1;
            _bodyCanvasGroup.blocksRaycasts = true;
            _minusIcon.Active = true;
            _plusIcon.Active = false;

            // Show re-enables the expand button, but Hide leaves the button as it is; callers such
            // as HandleSelectedEntityChanged disable it themselves.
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
            // Each click flips the body and writes the result to PlayerPrefs, so the next
            // Initialize restores the same state.
            isOpen = !isOpen;
            _wasExpandedWithIntent = isOpen;
            // Persist user intent
            PlayerPrefs.SetInt(_wasExpandedWithIntentKey, _wasExpandedWithIntent ? 1 : 0);

            if (isOpen) Show();
            else Hide();
        }

        /// <summary>
        /// Searches children, including inactive ones, for a GameObjectContext and resolves T from
        /// its container. Returns null if there is no context or no binding for T.
        /// </summary>
        private T GetPanel<T>()
            where T : class
        {
            var bindingContext = GetComponentInChildren<GameObjectContext>(true);
            if (bindingContext != null)
            {
                var container = bindingContext.Container;
                if (container.HasBinding<T>())
                {
                    return container.Resolve<T>();
                }
            }

            return null;
        }

        private void HideExpandButton()
        {
            _expandButton.Interactable = false;
            // Dims the button to 0.3 alpha to show it is disabled while an entity is selected.
            _buttonCanvasGroup.alpha = 0.3f;
        }

        private void ShowExpandButton()
        {
            _expandButton.Interactable = true;
            _buttonCanvasGroup.alpha = 1;
        }

        private void HandleWidthExpandClicked()
        {
            // Width state is not persisted, so each session starts narrow.
            isWide = !isWide;

            if (isWide) ExpandWidth();
            else MinimizeWidth();
        }

        private void ExpandWidth()
        {
            _widthExpandIcon.Active = false;
            _widthMinimizeIcon.Active = true;
            // Records which icon is visible so that hover colours go to the icon the user can see.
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

        private void HandleWithExpandHoverEnter(IUIButton _)
        {
            _activeExpandIcon.SpriteColor = _expandIconHoverColor;
        }

        private void HandleWithExpandHoverExit(IUIButton _)
        {
            _activeExpandIcon.SpriteColor = _expandIconNormalColor;
        }

        private void SetPanelWidth(float width)
        {
            // Changes only the width and keeps the current height.
            _panelRectTransform.sizeDelta = new Vector2(width, _panelRectTransform.sizeDelta.y);
        }

        private void HandleSelectedEntityChanged()
        {
            var entity = _cameraTool.SelectedEntity;

            // Refreshes the old selection before overwriting it, so its hierarchy row updates
            // after it is deselected.
            if (_previouslySelectedEntity != null)
            {
                GetPanel<IHierarchyPanel>().RefreshEntity(_previouslySelectedEntity);
            }

            _previouslySelectedEntity = entity;
            // A null selection means nothing is selected: the panel is reactivated, and the body
            // is shown only if the user last left it expanded.
            if (entity == null)
            {
                Open();
                ShowExpandButton();
                if (_wasExpandedWithIntent) Show();
            }
            else
            {
                // Selecting an entity hides the body, disables the expand button and deactivates
                // the panel. Close then raises OnClosed.
                Hide();
                HideExpandButton();
                Close();
            }
        }

        public Action OnClosed { get; set; }
        public bool ShowFromStart => true;
        public WindowType Type => WindowType.Standard;

        /// <summary>
        /// Reports GameObject activity, not the body-visibility field isOpen.
        /// </summary>
        public bool IsOpen => gameObject.activeSelf;
        public void Open()
        {
            // The title is re-read from localization on every Open.
            _titleText.Text = _localizationHandler.GetText("LevelEditor/Hierarchy/Title");
            gameObject.SetActive(true);
        }

        public void Close()
        {
            gameObject.SetActive(false);
            OnClosed?.Invoke();
        }
    }
}
