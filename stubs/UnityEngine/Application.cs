// Engine stand-in (UnityEngine): Application: the player's folders, platform and page URL (from the
// host's settings), and the log event.
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13,
        WebGLPlayer = 17
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        static string sDataFolder = Path.Combine(Path.GetTempPath(), "unity-standin");

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static RuntimePlatform platform { get; private set; } = RuntimePlatform.WindowsWebPlayer;
        public static string absoluteURL { get; private set; } = "";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }
        public static bool isWebPlayer { get { return platform == RuntimePlatform.WindowsWebPlayer || platform == RuntimePlatform.OSXWebPlayer; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        /// <summary>
        /// Fixed in this stub; Unity reports the device's actual network state.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static string dataPath { get { return Folder("Data"); } }
        public static string streamingAssetsPath { get { return Folder("Data/StreamingAssets"); } }
        public static string persistentDataPath { get { return Folder("Persistent"); } }
        public static string temporaryCachePath { get { return Folder("Cache"); } }

        static string Folder(string name)
        {
            string path = Path.Combine(sDataFolder, name);
            Directory.CreateDirectory(path);
            return path.Replace('\\', '/');
        }

        internal static void Configure(string dataFolder, RuntimePlatform platform, string absoluteURL)
        {
            if (!string.IsNullOrEmpty(dataFolder)) sDataFolder = Path.GetFullPath(dataFolder);
            Application.platform = platform;
            Application.absoluteURL = absoluteURL ?? "";
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null) handler(condition, stackTrace, type);
        }

        /// <summary>
        /// Only sets a flag here, which the host's frame loop checks; Unity closes the player.
        /// </summary>
        public static void Quit() { EnginePlayer.QuitRequested = true; }

        // A page script call: there is no page, so it is only logged.
        public static void ExternalEval(string script) { Debug.Log("ExternalEval: " + script); }

        /// <summary>
        /// Loads no scene here and is already done; Unity loads the named level in the background.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name) { return new AsyncOperation { isDone = true }; }
    }
}
