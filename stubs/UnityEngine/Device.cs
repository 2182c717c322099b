// Stand-in for the Unity engine: Screen, SleepTimeout, SystemInfo and Handheld of the device the
// game runs on (here: this machine).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public sealed class Screen
    {
        public static int width { get { return 1280; } }

        public static int height { get { return 720; } }

        public static int sleepTimeout { get; set; }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public sealed class SystemInfo
    {
        static string s_Id;

        public static string deviceName { get { return Environment.MachineName; } }

        // Stable for this machine: a hash of /etc/machine-id, or of the host name.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_Id == null)
                {
                    string seed = null;
                    try
                    {
                        if (File.Exists("/etc/machine-id")) seed = File.ReadAllText("/etc/machine-id").Trim();
                    }
                    catch (IOException)
                    {
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                    if (string.IsNullOrEmpty(seed)) seed = Environment.MachineName;
                    byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(seed));
                    s_Id = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return s_Id;
            }
        }
    }

    public sealed class Handheld
    {
        // There is no screen to play a movie on: it returns at once, as after the movie.
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
        }
    }

    public sealed class GUILayoutOption
    {
    }

    public sealed class GUI
    {
        public static Color color { get; set; }
    }

    public sealed class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options)
        {
        }
    }
}
