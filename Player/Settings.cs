// The Player's settings: what a Unity scene would hold in AppConfig's inspector fields (the
// fields named like AppConfig's are copied onto it before its Awake), plus where PlayerPrefs
// live, the frame rate and whether the phone has a network. Read from player.json (or
// --settings FILE), then changed by --set NAME=VALUE and --offline.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace Player
{
    public class Settings
    {
        public int Channel = 1;
        public string VersionName = "1.0.0";
        public int VersionCode = 1;
        public int ServerVersionCode = 1;
        public string IP = "127.0.0.1";
        public int Port = 8081;
        public string HttpUrl = "http://127.0.0.1:8080/";
        public string FEEDBACK_CODE = "";
        public string FEEDBACK_NAME = "";
        public string FEEDBACK_URL = "http://127.0.0.1:8080/api/api.php";
        public int PaySid;
        public int PayAppid;

        // Application.persistentDataPath (PlayerPrefs); empty: the engine's default under the home folder.
        public string DataPath = "";
        public int FrameRate = 30;
        // Application.internetReachability = NotReachable.
        public bool Offline;

        public static Settings Load(string file)
        {
            if (!File.Exists(file)) return new Settings();
            JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            return JsonSerializer.Deserialize<Settings>(File.ReadAllText(file), options) ?? new Settings();
        }

        // NAME=VALUE for any field above.
        public void Set(string assignment)
        {
            int eq = assignment.IndexOf('=');
            if (eq <= 0) throw new ArgumentException("expected NAME=VALUE: " + assignment);
            string name = assignment.Substring(0, eq);
            FieldInfo f = typeof(Settings).GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (f == null) throw new ArgumentException("no setting " + name);
            f.SetValue(this, Convert.ChangeType(assignment.Substring(eq + 1), f.FieldType, CultureInfo.InvariantCulture));
        }

        // Copies the fields AppConfig also has onto it, as the scene's inspector values.
        public void ApplyTo(object appConfig)
        {
            foreach (FieldInfo f in typeof(Settings).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                FieldInfo target = appConfig.GetType().GetField(f.Name, BindingFlags.Public | BindingFlags.Instance);
                if (target != null && target.FieldType == f.FieldType) target.SetValue(appConfig, f.GetValue(this));
            }
        }
    }
}
