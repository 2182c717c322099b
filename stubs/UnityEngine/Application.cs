// Stand-in for the Unity engine: Application. Level loads, Quit and the device's network state
// reach the Player through the public hooks below.
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback s_LogCallback;
        internal static int s_LogThread;
        internal static int s_LoadedLevel;
        static string s_PersistentDataPath;

        // Set by the Player: builds the objects of scene `index` (called at the end of the frame in
        // which LoadLevel/LoadLevelAsync was called, after the old scene's objects are destroyed).
        public static Action<int> sceneBuilder;

        // Set by the Player: what Application.Quit does (nothing by default).
        public static Action quitHandler;

        // Settable by the Player (--offline gives NotReachable).
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        // Settable by the Player and the tests; defaults to a folder under the user's home.
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                    if (string.IsNullOrEmpty(home)) home = Path.GetTempPath();
                    s_PersistentDataPath = Path.Combine(home, ".billiards-player");
                }
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; }
        }

        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        public static bool isPlaying { get { return true; } }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static int targetFrameRate { get; set; }

        public static int loadedLevel { get { return s_LoadedLevel; } }

        public static void LoadLevel(int index)
        {
            Engine.QueueLevel(index, null);
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            AsyncOperation op = new AsyncOperation(false);
            Engine.QueueLevel(index, op);
            return op;
        }

        public static void OpenURL(string url)
        {
            Console.Error.WriteLine("[engine] OpenURL " + url);
        }

        public static void Quit()
        {
            if (quitHandler != null) quitHandler();
        }

        // As in Unity, the handler hears the logs of the main thread (the one registering it).
        public static void RegisterLogCallback(LogCallback handler)
        {
            s_LogCallback = handler;
            s_LogThread = Environment.CurrentManagedThreadId;
        }
    }
}
