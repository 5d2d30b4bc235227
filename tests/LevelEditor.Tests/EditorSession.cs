using System;
using System.IO;
using System.Linq;
using LevelEditorStart;
using SongsOfConquest.Client.UI;
using UnityEngine;
using Xunit;
using Zenject;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LevelEditor.Tests
{
    /// <summary>
    /// Drives the program as a user would: boots the start into a fresh data folder, runs frames and
    /// clicks the scene's buttons.
    /// </summary>
    public sealed class EditorSession : IDisposable
    {
        public string DataFolder { get; }

        public EditorSession()
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "level-editor-tests", Guid.NewGuid().ToString("N"));
            LevelEditorHost.Boot(DataFolder);
            Frames(2);
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                LevelEditorHost.RunFrame();
            }
        }

        public UIButton Button(string name)
        {
            return UnityEngine.Object.FindObjectsOfType<UIButton>(true).First(x => x.name == name);
        }

        public void Click(string name)
        {
            Button(name).Click();
            Frames(2);
        }

        /// <summary>Enters the map editor from the start menu in the given context.</summary>
        public void EnterEditor(bool battle = false)
        {
            Click(battle ? "CreateBattleMapButton" : "CreateAdventureMapButton");
        }

        public T Resolve<T>()
        {
            return UnityEngine.Object.FindObjectOfType<SceneContext>().Container.Resolve<T>();
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(DataFolder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
