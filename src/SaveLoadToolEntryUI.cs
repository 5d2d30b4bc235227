/*
 * Draws one row in the level editor's save/load map list and reports clicks on that row. Rows are
 * created and reused by the nested Pool. The Pool shows a spawned row at the top of its parent and
 * hides a returned row at the bottom. Each row keeps the map data it was given, so a button click
 * can hand that data back through OnClicked.
 */
using Battlehub.RTEditor;
using Fennelia.Utilities;
using SongsOfConquest.Client.Gameplay;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using System;
using System.IO;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class SaveLoadToolEntryUI : MonoBehaviour
    {
        #region Pool

        /// <summary>
        /// Each spawned row becomes the first sibling. A caller that spawns C, then B, then A
        /// therefore ends with the visible order A, B, C.
        /// </summary>
        public class Pool : MonoMemoryPool<LoadTool.MapData, SaveLoadToolEntryUI>
        {
            protected override void Reinitialize(LoadTool.MapData mapData, SaveLoadToolEntryUI entry)
            {
                entry.gameObject.SetActive(true);

                entry.transform.SetAsFirstSibling();

                entry.Initialize(mapData);
            }

            protected override void OnDespawned(SaveLoadToolEntryUI entry)
            {
                entry.gameObject.SetActive(false);

                entry.transform.SetAsLastSibling();
            }
        }

        #endregion

        #region Instances

        [Inject]
        private ILocalizationHandler _localization;

        [SerializeField]
        private UIButton _button;

        [SerializeField]
        private UITextMesh _dateText;

        #endregion

        /// <summary>
        /// Neither Reinitialize nor OnDespawned clears this delegate. Subscribers must detach
        /// before the row goes back to the pool, or the handlers stay on the reused row.
        /// </summary>
        public Action<LoadTool.MapData> OnClicked;

        private LoadTool.MapData _mapData;

        #region MonoBehaviour

        /// <summary>
        /// The button is hooked only while the row is enabled. The pool switches rows on when
        /// spawning them and off when despawning them.
        /// </summary>
        private void OnEnable()
        {
            _button.OnClicked += HandleEntryClicked;
        }

        private void OnDisable()
        {
            _button.OnClicked -= HandleEntryClicked;
        }

        #endregion

        #region Private

        private void HandleEntryClicked()
        {
            OnClicked.SafeInvoke(_mapData);
        }

        #endregion

        #region Public

        public void Initialize(LoadTool.MapData mapData)
        {
            _mapData = mapData;

            string nameKey = _localization.GetText(mapData.Metadata.Name);
            string originalFileName = Path.GetFileNameWithoutExtension(mapData.Metadata.PathName);
            // Internal maps show their localized name inside a localized label and get no date.
            // Other maps show their file name without extension and the last write time in the
            // current language's date format.
            _button.Text = _mapData.IsInternal ? "LevelEditor/Tool/Load/Internal".Localize(_localization, nameKey) : originalFileName;
            _dateText.Text = !_mapData.IsInternal ? _mapData.LastWriteTime.ToString("f", _localization.CurrentLanguage.DateFormat) : string.Empty;

            // When the localized name differs from the file name, the file name is appended. For
            // an internal map the date text starts empty, so it becomes just " - 'name'".
            if(nameKey != originalFileName)
            {
                _dateText.Text += $" - '{originalFileName}'";
            }
        }

        #endregion
    }
}
