// Stand-in for UnityEngine's Application: data paths under the host's data folder, version, platform and Quit.
namespace UnityEngine
{
    using System.IO;

    public static class Application
    {
        public static string persistentDataPath
        {
            get { return EngineHost.DataFolder; }
        }

        public static string temporaryCachePath
        {
            get { return Path.Combine(EngineHost.DataFolder, "Cache"); }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static string version
        {
            get { return "1.0.0"; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }

        /// <summary>Opening a URL is a plain stand-in: the address is logged.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }
    }
}
