/*
 * Tests run save, quick save, autosave and load through the editor header, the save/load window
 * and key presses. They then check the files under the session's data folder and the map the
 * facade holds. PaintAndSaveAs enters the editor, paints Painted with type 2 and adds one entity,
 * then calls SaveAs, which types a name into the window and waits three frames. Later steps reload
 * that file or compare its write time. A write time that stays the same proves a file was not
 * written again.
 */
using System;
using System.IO;
using System.Linq;
using SongsOfConquest.Client.Menu.Popup;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace LevelEditor.Tests
{
    public class SaveLoadTests
    {
        /// <summary>
        /// The tile painted before saving; it is read back after a load to show that the tiles
        /// survived.
        /// </summary>
        private static readonly Vector2Int Painted = new Vector2Int(5, 5);

        /// <summary>
        /// User maps are saved as Levels/Adventure/&lt;name&gt;.json under the session's data
        /// folder; the minimap is the same path with a .png extension.
        /// </summary>
        private static string MapFile(EditorSession session, string name) => Path.Combine(session.DataFolder, "Levels", "Adventure", name + ".json");

        /// <summary>Paints a tile and places an entity, then saves through the header's Save As button.</summary>
        private static ILevelEditorFacade PaintAndSaveAs(EditorSession session, string name)
        {
            session.EnterEditor();
            var facade = session.Resolve<ILevelEditorFacade>();
            facade.Render.DrawType(Painted, 2);
            facade.MapEntities.Add(facade.MapEntities.Create(new Vector2Int(10, 10), 150));
            SaveAs(session, name);
            return facade;
        }

        private static void SaveAs(EditorSession session, string name)
        {
            session.Click("_btnSaveAs");
            var window = UnityEngine.Object.FindObjectOfType<SaveLoadWindow>(true);
            var field = session.Find<UITextMeshInputField>("_inputField", window);
            // The name field must accept typing, otherwise Save As would reuse a name the window
            // already holds.
            Assert.True(field.Interactable);
            field.InputFieldValue = name;
            session.Click("_saveGameButton");
            // Three frames let the save finish writing before callers check the files.
            session.Frames(3);
        }

        [Fact]
        public void SaveAsWritesTheMapAndItsMinimapAndCtrlSSavesAgainUnderThatName()
        {
            using var session = new EditorSession();
            var facade = PaintAndSaveAs(session, "coast");

            Assert.True(File.Exists(MapFile(session, "coast")));
            Assert.True(File.Exists(Path.ChangeExtension(MapFile(session, "coast"), ".png")));
            Assert.Equal("coast", facade.Serialization.GetMap().Metadata.PathName);

            facade.MapEntities.Add(facade.MapEntities.Create(new Vector2Int(20, 20), 150));
            // Ctrl+S saves under the current map's name without opening the window. The file read
            // back therefore holds 2 entities: the one added by PaintAndSaveAs and the one added
            // just before.
            session.PressKey(Key.S, Key.LeftCtrl);
            session.Frames(3);

            var saved = session.Resolve<SongsOfConquest.Server.Adventure.Map.Provider.ILocalLevelSerializer>()
                .Load(new Bitwave.Platform.FileSystemPath(MapFile(session, "coast"))).GetAwaiter().GetResult();
            Assert.Equal(2, saved.Contents.MapEntities.Count);
            Assert.False(UnityEngine.Object.FindObjectOfType<SaveLoadWindow>(true).IsOpen);

            // After a restart the window's list has picked "coast": Save As still takes a new name.
            var coastWritten = File.GetLastWriteTimeUtc(MapFile(session, "coast"));
            // A second session over the same data folder acts as a restart with the saved files
            // still present.
            using var restarted = new EditorSession(session.DataFolder);
            restarted.EnterEditor();
            SaveAs(restarted, "bay");
            Assert.True(File.Exists(MapFile(session, "bay")));
            // The unchanged write time of "coast" shows that Save As wrote only "bay" and did not
            // overwrite the entry the window had picked.
            Assert.Equal(coastWritten, File.GetLastWriteTimeUtc(MapFile(session, "coast")));
        }

        [Fact]
        public void QuickSaveOfAnUnnamedMapAsksForANameAndSaveAsRefusesAnotherMapsName()
        {
            using var session = new EditorSession();
            var facade = PaintAndSaveAs(session, "taken");
            // A new map with the editor's unnamed name puts the quick save into its NameInvalid
            // case.
            facade.Serialization.NewEmptyLevel(facade.Serialization.GetUnnamedLevelName(), MapSize.Large);
            var window = UnityEngine.Object.FindObjectOfType<SaveLoadWindow>(true);
            var takenWritten = File.GetLastWriteTimeUtc(MapFile(session, "taken"));

            // NameInvalid: the File menu's Save opens the window to name the map instead.
            session.Click("Item: Save");
            session.Frames(3);
            Assert.True(window.IsOpen);
            // The quick save opened the window and wrote no file under the unnamed name.
            Assert.False(File.Exists(MapFile(session, "unnamedlevel")));

            // NameTaken: saving over another map's file shows an error and writes nothing.
            session.Find<UITextMeshInputField>("_inputField", window).InputFieldValue = "taken";
            session.Click("_saveGameButton");
            session.Frames(3);
            var popup = UnityEngine.Object.FindObjectOfType<PopupWindow>();
            // The popup's text names the error code, and the unchanged write time shows that
            // "taken" was not overwritten.
            Assert.Contains(nameof(FileErrorCodes.NameTaken), popup.Message.Text);
            Assert.Equal(takenWritten, File.GetLastWriteTimeUtc(MapFile(session, "taken")));
        }

        [Fact]
        public void AutosaveWritesACopyAMinuteAfterTheLastKeyPressFollowingAChange()
        {
            using var session = new EditorSession();
            var facade = PaintAndSaveAs(session, "auto");
            string autosave = MapFile(session, "auto_autosave");

            // The change is made first; the key press comes after 50 * 60 frames. There is still
            // no copy 20 * 60 frames after the press, but there is one after 65 * 60 frames, so
            // the wait is counted from the key press and not from the change.
            facade.Render.DrawType(new Vector2Int(7, 7), 2);
            session.Frames(50 * 60);
            session.PressKey(Key.A);
            session.Frames(20 * 60);
            Assert.False(File.Exists(autosave));

            session.Frames(45 * 60);
            Assert.True(File.Exists(autosave));
            // The autosave writes its own "_autosave" file and leaves the map's name as it was.
            Assert.Equal("auto", facade.Serialization.GetMap().Metadata.PathName);
        }

        [Fact]
        public void APaintedMapSavedUnderANewNameIsListedAndLoadsBackWithItsTilesAndEntities()
        {
            using var session = new EditorSession();
            var facade = PaintAndSaveAs(session, "island");
            facade.Serialization.NewEmptyLevel("other", MapSize.Large);
            // This makes sure the new map really lacks the painted type, so the later check proves
            // the load brought it back.
            Assert.NotEqual(2, facade.Render.GetTypeAt(Painted));

            session.Click("_btnLoad");
            var window = UnityEngine.Object.FindObjectOfType<SaveLoadWindow>(true);
            // Only "island" is listed, since "other" was never saved.
            var entry = window.GetComponentsInChildren<SaveLoadWindowEntry>().Single();
            Assert.Equal("island", entry.FileName);
            session.Find<UIButton>("_button", entry).Click();
            // Picking an entry shows its minimap before anything is loaded.
            Assert.NotNull(session.Find<UIRawImage>("_minimap", window).Texture);
            session.Click("_loadGameButton");
            session.Frames(3);

            Assert.False(window.IsOpen);
            Assert.Equal("island", facade.Serialization.GetMap().Metadata.PathName);
            Assert.Equal(2, facade.Render.GetTypeAt(Painted));
            Assert.Equal(150, facade.MapEntities.GetAt(new Vector2Int(10, 10)).Blueprint.Id);
        }

        [Fact]
        public void ABuiltInMapIsListedUnderItsContentProfileAndSavesBackInPlace()
        {
            using var session = new EditorSession();
            var facade = PaintAndSaveAs(session, "coast");
            string file = Path.Combine(session.DataFolder, "InternalMaps", "Adventure", "Unfinished", "cove.json");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // Copies the saved JSON into the built-in Unfinished folder with PathName set to
            // "cove", so a valid map exists there.
            File.WriteAllText(file, File.ReadAllText(MapFile(session, "coast")).Replace("\"PathName\": \"coast\"", "\"PathName\": \"cove\""));

            session.Click("_btnLoad");
            var window = UnityEngine.Object.FindObjectOfType<SaveLoadWindow>(true);
            // Built-in maps are listed only once their content filter is chosen; here "coast" from
            // Levels is not shown.
            session.Click("_unfinishedFilterButton");
            var entry = window.GetComponentsInChildren<SaveLoadWindowEntry>().Single();
            Assert.Equal("cove", entry.FileName);
            session.Find<UIButton>("_button", entry).Click();
            session.Click("_loadGameButton");
            session.Frames(3);
            Assert.True(facade.Serialization.IsCurrentLevelInternal);

            facade.MapEntities.Add(facade.MapEntities.Create(new Vector2Int(20, 20), 150));
            session.PressKey(Key.S, Key.LeftCtrl);
            session.Frames(3);
            var saved = session.Resolve<SongsOfConquest.Server.Adventure.Map.Provider.ILocalLevelSerializer>()
                .Load(new Bitwave.Platform.FileSystemPath(file)).GetAwaiter().GetResult();
            // Ctrl+S wrote back into the built-in file itself, which now holds the copied entity
            // plus the new one.
            Assert.Equal(2, saved.Contents.MapEntities.Count);
        }

        [Fact]
        public void TheLoadListShowsNewestFirstAndSearchHidesOtherNames()
        {
            using var session = new EditorSession();
            PaintAndSaveAs(session, "alpha");
            session.Click("_btnLoad");
            var window = UnityEngine.Object.FindObjectOfType<SaveLoadWindow>(true);
            // The window is closed so the next Save As opens it fresh.
            session.Find<UIButton>("_exitButton", window).Click();
            SaveAs(session, "beta");
            // Setting alpha's write time an hour ahead puts it first even though it was saved
            // first; of the rest, gamma was saved last and comes before beta.
            File.SetLastWriteTime(MapFile(session, "alpha"), DateTime.Now.AddHours(1));
            SaveAs(session, "gamma");

            session.Click("_btnLoad");
            // The entries are ordered by sibling index, so the list is compared in the order it is
            // shown on screen.
            var entries = window.GetComponentsInChildren<SaveLoadWindowEntry>().OrderBy(x => x.transform.GetSiblingIndex());
            Assert.Equal(new[] { "alpha", "gamma", "beta" }, entries.Select(x => x.FileName));

            // Searching for "MM" finds "gamma", so the search ignores case and hides every name
            // that does not contain the text.
            session.Find<UITextMeshInputField>("_searchField", window).InputFieldValue = "MM";
            Assert.Equal(new[] { "gamma" }, window.GetComponentsInChildren<SaveLoadWindowEntry>().Select(x => x.FileName));
        }
    }
}
