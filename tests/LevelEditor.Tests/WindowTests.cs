/*
 * Opens editor windows from the menus and checks their visible text: statistics, mod upload,
 * language browser and mini tutorial. The Texts helper reads the rows a window has instantiated in
 * screen order. The language tests depend on the game's localization data and on the "Language"
 * player preference read when a session starts.
 */
using System.IO;
using System.Linq;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.LevelEditor;
using SongsOfConquest.LevelEditor.LanguageBrowser;
using SongsOfConquest.LevelEditor.MiniTutorial;
using UnityEngine;
using Xunit;

namespace LevelEditor.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Only instantiated rows are read, those named "(Clone)", so template rows are skipped.
        /// Rows are sorted by sibling index, and the named text child is found even when inactive.
        /// </summary>
        private static string[] Texts<TRow>(string field) where TRow : Component
        {
            return Object.FindObjectsOfType<TRow>().Where(x => x.name.EndsWith("(Clone)"))
                .OrderBy(x => x.transform.GetSiblingIndex())
                .Select(x => x.GetComponentsInChildren<UITextMesh>(true).First(t => t.name == field).Text).ToArray();
        }

        [Fact]
        public void StatisticsWindowShowsTheMapAndCloses()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var window = Object.FindObjectOfType<MapEditorStatisticsWindow>(true);

            session.ClickMenu("Window", "Statistics");

            Assert.True(window.IsOpen);
            Assert.Equal("Statistics", session.Find<UITextMesh>("_titleText", window).Text);
            var lines = session.Find<UITransform>("_container", window).GetComponentsInChildren<UITextMesh>().Select(x => x.Text).ToArray();
            // The first statistics line is the map name, which is "Unnamed level" for a fresh map.
            Assert.Equal("Unnamed level", lines[0]);
            Assert.Contains("Hostiles ", lines);
            session.Find<UIButton>("_closeButton", window).Click();
            session.Frames(1);
            Assert.False(window.IsOpen);
            // After the window closes, its container holds no text rows, counting inactive ones
            // too.
            Assert.Empty(session.Find<UITransform>("_container", window).GetComponentsInChildren<UITextMesh>(true));
        }

        [Fact]
        public void ModUploadWindowShowsTheLevelsFolderAndCloses()
        {
            using var session = new EditorSession();
            session.EnterEditor();

            session.ClickMenu("File", "Mod IO");

            var window = session.Resolve<Fennelia.UI.Menu.IWindowManger>().Get<UploadToModIOWindow>();
            Assert.True(window.IsOpen);
            var root = Object.FindObjectOfType<UploadToModIOWindowInstaller>(true).GetComponent<UITransform>();
            // The shown path is under Application.persistentDataPath rather than the session's
            // DataFolder.
            Assert.Equal(Path.Combine(Application.persistentDataPath, "Levels", "Adventure"), session.Find<UITextMesh>("PathText", root).Text);
            session.Find<UIButton>("CloseButton", root).Click();
            Assert.False(window.IsOpen);
        }

        [Fact]
        public void LanguageBrowserListsSearchesAndPagesTheKeys()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var window = Object.FindObjectOfType<LanguageBrowserWindow>(true);

            session.ClickMenu("Modding", "Language Browser");

            // The default search term of the game config lists the editor's keys, 28 to a page.
            Assert.True(window.IsOpen);
            string[] keys = Texts<LanguageBrowserEntry>("_keyText");
            // The first page holds 28 keys, all containing "leveleditor" in any case, sorted, with
            // values equal to the localization handler's text.
            Assert.Equal(28, keys.Length);
            Assert.All(keys, x => Assert.Contains("leveleditor", x.ToLower()));
            Assert.Equal(keys.OrderBy(x => x), keys);
            var localization = session.Resolve<SongsOfConquest.Common.Localization.ILocalizationHandler>();
            Assert.Equal(keys.Select(x => localization.GetText(x)), Texts<LanguageBrowserEntry>("_valueText"));
            string pages = session.Find<UITextMesh>("_pageText", window).Text;
            session.Find<UIButton>("_nextButton", window).Click();
            // The next button moves to page 2 while the total page count stays the same. None of
            // the first page's keys repeat.
            Assert.Equal("2/" + pages.Split('/')[1], session.Find<UITextMesh>("_pageText", window).Text);
            Assert.Empty(Texts<LanguageBrowserEntry>("_keyText").Intersect(keys));

            // The upper-case term still finds the single key, so search ignores case, and one
            // result gives "1/1".
            session.Find<UITextMeshInputField>("_searchField", window).InputFieldValue = "EDIT/UNDO";
            session.Find<UIButton>("_searchButton", window).Click();
            Assert.Equal(new[] { "LevelEditor/Edit/Undo" }, Texts<LanguageBrowserEntry>("_keyText"));
            Assert.Equal("1/1", session.Find<UITextMesh>("_pageText", window).Text);
        }

        [Fact]
        public void LanguageBrowserShowsTheTextsOfTheChosenLanguage()
        {
            // The language is chosen at start from the stored preference.
            using var first = new EditorSession();
            // The preference is set after the first session and before the second, since the
            // language is picked when a session starts. The second session reuses the first one's
            // data folder.
            PlayerPrefs.SetString("Language", "de");
            PlayerPrefs.Save();
            using var session = new EditorSession(first.DataFolder);
            session.EnterEditor();
            var window = Object.FindObjectOfType<LanguageBrowserWindow>(true);
            session.ClickMenu("Modding", "Language Browser");
            session.Find<UITextMeshInputField>("_searchField", window).InputFieldValue = "LevelEditor/Edit/Undo";
            session.Find<UIButton>("_searchButton", window).Click();

            Assert.Equal(new[] { "Rückgängig" }, Texts<LanguageBrowserEntry>("_valueText"));
        }

        [Fact]
        public void MiniTutorialShowsTheHintsOfTheCurrentTool()
        {
            using var session = new EditorSession();
            session.EnterEditor();

            // The mini tutorial is already open when the editor starts. Its rows change with the
            // selected tool.
            Assert.True(Object.FindObjectOfType<MiniTutorialWindow>(true).IsOpen);
            session.Click("CameraButton");
            Assert.Equal(new[] { "Left Mouse To Pan" }, Texts<MiniTutorialEntry>("_textMesh"));
            session.Click("DrawHeightButton");
            Assert.Equal(new[] { "Left Mouse To Draw", "Right Mouse To Erase" }, Texts<MiniTutorialEntry>("_textMesh"));
        }
    }
}
