// Stand-in for Unity's UnityEngine.Application: a player (not the editor) that is playing. Quit and
// OpenURL are recorded in EngineHost; persistentDataPath is the data folder beside the PlayerPrefs file.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static string bundleIdentifier => "com.example.game";

        public static string persistentDataPath
        {
            get
            {
                var path = Path.Combine(PlayerPrefs.Folder, "data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
            PlayerPrefs.Save();
        }

        public static void OpenURL(string url) { EngineHost.OpenedUrls.Add(url); }

        internal static void RaiseLog(string condition, string stackTrace, LogType type) { logMessageReceived?.Invoke(condition, stackTrace, type); }
        internal static void ClearLogHandlers() { logMessageReceived = null; }
    }
}
