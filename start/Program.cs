// The start program: boots the level editor and runs frames at a fixed time step until the
// application quits. Lines typed on standard input go to the debug console.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using QFSW.QC;
using UnityEngine;

namespace LevelEditorStart
{
    public static class Program
    {
        private static volatile bool _inputClosed;

        public static int Main(string[] args)
        {
            string dataFolder = Path.GetFullPath(args.Length > 0 ? args[0] : "userdata");
            LevelEditorHost.Boot(dataFolder);
            // The start menu starts (its buttons get their handlers) on the first frame, before any line runs.
            LevelEditorHost.RunFrame();

            ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    lines.Enqueue(line);
                }
                _inputClosed = true;
            }) { IsBackground = true };
            reader.Start();

            while (!EngineHost.QuitRequested)
            {
                // One line a frame, so a line typed after a scene change runs once the new scene has started.
                if (lines.TryDequeue(out string line))
                {
                    QuantumConsole.Submit(line);
                }
                LevelEditorHost.RunFrame();
                // Closed input ends the program once the queued lines have run.
                if (_inputClosed && lines.IsEmpty)
                {
                    Application.Quit();
                }
                Thread.Sleep((int)(LevelEditorHost.FrameTime * 1000));
            }
            return 0;
        }
    }
}
