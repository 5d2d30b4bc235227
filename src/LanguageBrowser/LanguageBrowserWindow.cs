/*
 * Lets the level editor user search localization keys and page through the matches, with each key
 * shown beside its text in the current language. LanguageBrowserWindow loads all keys once into a
 * sorted cache. A search filters that cache by a case-insensitive substring and shows 28 matches
 * per page, using pooled LanguageBrowserEntry rows copied from a hidden prefab. A language change
 * only drops the key cache, so the next search reloads it. Each row's button copies its key to the
 * system clipboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using UnityEngine;
using Zenject;
namespace SongsOfConquest.LevelEditor.LanguageBrowser
{
    public class LanguageBrowserEntry : MonoBehaviour
    {
        [SerializeField]
        private UIButton _copyKeyButton;
        [SerializeField]
        private UITextMesh _keyText;
        [SerializeField]
        private UITextMesh _valueText;
        /// <summary>
        /// Copies the key shown in the row, not its translated value, to the system clipboard.
        /// </summary>
        private void Awake() { _copyKeyButton.OnClicked += () => { GUIUtility.systemCopyBuffer = _keyText.Text; }; }
        /// <summary>
        /// Assigning null drops every handler on the button, including the one added in Awake.
        /// </summary>
        private void OnDestroy() { _copyKeyButton.OnClicked = null; }
        public void Setup(string key, string value) { _keyText.Text = key; _valueText.Text = value; }
        /// <summary>
        /// Moving the row to the end of its parent's children places the most recently activated
        /// row last.
        /// </summary>
        public void Activate() { gameObject.SetActive(true); transform.SetAsLastSibling(); }
        public void Deactivate() { gameObject.SetActive(false); }
    }
    public class LanguageBrowserWindow : UITransform, Fennelia.UI.Menu.IWindow
    {
        private const int PAGE_SIZE = 28;
        [SerializeField]
        private UITextMesh _titleText;
        [SerializeField]
        private UITextMeshInputField _searchField;
        [SerializeField]
        private UIButton _searchButton;
        [SerializeField]
        private UIButton _closeButton;
        [SerializeField]
        private UIButton _prevButton;
        [SerializeField]
        private UIButton _nextButton;
        [SerializeField]
        private UITextMesh _pageText;
        [SerializeField]
        private LanguageBrowserEntry _entryPrefab;
        [Inject]
        private ILocalizationHandler _localization;
        /// <summary>
        /// Sorted keys from the localization handler. Null until the first search, and null again
        /// after a language change, which forces a reload.
        /// </summary>
        private List<string> _cachedKeys;
        /// <summary>
        /// Keys that matched the latest search; GotoPage slices pages out of this list.
        /// </summary>
        private List<string> _cachedResults = new();
        private bool _allowBuiltInKeys;

        private Fennelia.Utilities.SimplePool<LanguageBrowserEntry> _entryPool;
        private int _currentPage;
        /// <summary>
        /// Holds the index of the last page, not the number of pages.
        /// </summary>
        private int _pageCount;


        public Action OnClosed { get; set; }

        [Inject]
        private void Initialized(Fennelia.GameConfig.IGameConfig gameConfig)
        {
            _closeButton.OnClicked += Close;
            _searchButton.OnClicked += PerformSearch;
            // The next button is wired to PreviousPage, which moves to a higher page index. The
            // prev button is wired to NextPage, which moves to a lower one.
            _nextButton.OnClicked += PreviousPage;
            _prevButton.OnClicked += NextPage;

            // The prefab sits in the list as the template for pooled rows, so it is hidden to keep
            // it out of the results.
            _entryPrefab.gameObject.SetActive(false);
            _titleText.Text = _localization.GetText("LevelEditor/Window/LanguageBrowser");
            _localization.OnLanguageChanged += HandleLanguageChanged;

            // Rows are copies of the prefab under the same parent. The pool's callbacks activate,
            // deactivate and destroy them.
            _entryPool = new Fennelia.Utilities.SimplePool<LanguageBrowserEntry>(() => { return Instantiate(_entryPrefab.gameObject, _entryPrefab.transform.parent).GetComponent<LanguageBrowserEntry>(); }, 0, true, (entry) => { entry.Activate(); }, (entry) => { entry.Deactivate(); }, (entry) => { Destroy(entry.gameObject); });
            
            _searchField.InputFieldValue = gameConfig.GetValue("mapEditor.languageBrowser.defaultSearchTerm", string.Empty);
            _allowBuiltInKeys = gameConfig.GetValue("mapEditor.languageBrowser.allowBuiltInKeys", false);
            
            // Runs once at injection, so the list is filled using the configured default term
            // before the window is first opened.
            PerformSearch();
        }

        /// <summary>
        /// Only the key cache is dropped. Shown rows keep their old text until the next search or
        /// page change, because GotoPage reads each text afresh.
        /// </summary>
        private void HandleLanguageChanged() { _cachedKeys = null; }

        public bool ShowFromStart => false;
        public Fennelia.UI.Menu.WindowType Type => Fennelia.UI.Menu.WindowType.Primary;
        public bool IsOpen => Active;
        /// <summary>
        /// A new search runs on open only if no rows are active, for example after a search with no
        /// matches. Otherwise the last results stay.
        /// </summary>
        public void Open() { Active = true; FillParent(); if (_entryPool.CountActive == 0) { PerformSearch(); } }
        public void Close() { Active = false; OnClosed?.Invoke(); }

        private void PerformSearch()
        {
            if (_cachedKeys == null)
            {
                _cachedKeys = _localization.GetAllKeys(_allowBuiltInKeys).OrderBy(x => x).ToList();
            }

            // Both the term and the keys are lowered, so matching ignores case. An empty term
            // matches every key.
            string searchTerm = _searchField.InputFieldValue.ToLower();

            _cachedResults.Clear();

            // Distinct drops repeated keys. Because the cache is sorted, the results stay in
            // sorted order.
            _cachedResults.AddRange(_cachedKeys.Where((x) => x.ToLower().Contains(searchTerm)).Distinct());
            // Integer division gives the last page index. 28 results give 27 / 28 = 0 (one page)
            // and 29 give 1 (two pages). 0 results give -1 / 28 = 0, because C# truncates toward
            // zero, so the label still reads 1/1.
            _pageCount = (_cachedResults.Count - 1) / PAGE_SIZE;
            GotoPage(0);
        }

        private void PreviousPage()
        {
            // Stops at the last page index, so paging never runs past the results.
            if (_currentPage < _pageCount)
            {
                _currentPage++;
            }

            GotoPage(_currentPage);
        }
        
        private void NextPage()
        {
            // Stops at page 0.
            if (_currentPage > 0)
            {
                _currentPage--;
            }

            GotoPage(_currentPage);
        }

        private void GotoPage(int index)
        {
            _currentPage = index;
            _pageText.Text = $"{_currentPage + 1}/{_pageCount + 1}";
            // Every row goes back to the pool before the page is filled, which clears the old
            // page.
            _entryPool.RecycleAll();

            int offset = _currentPage * PAGE_SIZE;
            // The last page may be short. With 40 results, page 1 has offset 28 and end 40, so it
            // shows 12 rows.
            int end = Math.Min(offset + PAGE_SIZE, _cachedResults.Count);
            for (int i = offset; i < end; i++)
            {
                LanguageBrowserEntry entry = _entryPool.Take();
                string key = _cachedResults[i];
                entry.Setup(key, _localization.GetText(key));
            }
        }
    }
}
