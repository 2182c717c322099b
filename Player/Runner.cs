// The Unity player's part: starts scene 0, runs frames, and turns typed commands into what a
// touch screen and keys would give the game (NGUI messages with the touch under them, UIInput
// text, slider values, keys).
// Program reads the commands from stdin; tests call the same methods in-process.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Player
{
    public class Runner
    {
        public const string UIRootPath = "/UILayer";

        public readonly Settings Settings;
        // True: frames follow the clock at Settings.FrameRate. False: each frame advances the game
        // clock by 1/FrameRate at once (for tests that need no network).
        public bool Realtime = true;
        public bool QuitRequested;

        readonly Stopwatch m_Clock = new Stopwatch();
        double m_LastFrame;
        // The touch the last press, drag or release made, as the game reads it through Input and
        // Physics until the frame after the release.
        bool m_Touching;
        TouchPhase m_TouchPhase;
        Vector2 m_TouchPosition;

        public Runner(Settings settings)
        {
            Settings = settings;
        }

        // Sets the engine's hooks from the settings and loads scene 0 (one frame: its objects
        // exist and have woken when this returns).
        public void Start()
        {
            if (!string.IsNullOrEmpty(Settings.DataPath)) Application.persistentDataPath = Settings.DataPath;
            Application.internetReachability = Settings.Offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.sceneBuilder = BuildScene;
            Application.quitHandler = delegate { QuitRequested = true; };
            m_Clock.Start();
            m_LastFrame = 0;
            Application.LoadLevel(0);
            Frame();
        }

        public void BuildScene(int index)
        {
            Scenes.Build(index, Settings);
        }

        float Step { get { return 1f / Math.Max(1, Settings.FrameRate); } }

        const float DragStep = 10f;

        // One frame; in real time it first waits for the frame's turn.
        public void Frame()
        {
            float dt = Step;
            if (Realtime)
            {
                double wait = m_LastFrame + Step - m_Clock.Elapsed.TotalSeconds;
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
                double now = m_Clock.Elapsed.TotalSeconds;
                dt = (float)(now - m_LastFrame);
                m_LastFrame = now;
            }
            Engine.Frame(dt);
            if (!m_Touching) return;
            if (m_TouchPhase == TouchPhase.Ended)
            {
                m_Touching = false;
                Input.SetTouches();
                Physics.touched = null;
            }
            else if (m_TouchPhase != TouchPhase.Stationary)
            {
                SetTouch(TouchPhase.Stationary, Vector2.zero);
            }
        }

        // The finger on the screen: a press puts it down at the middle of the screen on the
        // object's collider, a drag moves it, a release lifts it.
        void SetTouch(TouchPhase phase, Vector2 delta)
        {
            if (phase == TouchPhase.Began) m_TouchPosition = new Vector2(Screen.width / 2f, Screen.height / 2f);
            m_TouchPosition += delta;
            m_Touching = true;
            m_TouchPhase = phase;
            Touch touch = new Touch();
            touch.position = m_TouchPosition;
            touch.deltaPosition = delta;
            touch.deltaTime = Step;
            touch.phase = phase;
            Input.SetTouches(touch);
        }

        public void RunFrames(float seconds)
        {
            if (Realtime)
            {
                double end = m_Clock.Elapsed.TotalSeconds + seconds;
                while (m_Clock.Elapsed.TotalSeconds < end && !QuitRequested) Frame();
            }
            else
            {
                for (int i = (int)Math.Ceiling(seconds * Math.Max(1, Settings.FrameRate)); i > 0 && !QuitRequested; i--) Frame();
            }
        }

        // Runs one command line; returns what it prints ("" for none).
        public string Execute(string line)
        {
            List<string> args = Split(line);
            if (args.Count == 0) return "";
            string cmd = args[0].ToLowerInvariant();
            try
            {
                switch (cmd)
                {
                    case "show":
                        return Show(args.Count > 1 ? args[1] : UIRootPath);
                    case "click":
                        Need(args, 2);
                        Touch(Find(args[1]), args.Count > 2 ? args[2] : "OnClick", null);
                        return "";
                    case "press":
                        Need(args, 2);
                        GameObject pressed = Find(args[1]);
                        Physics.touched = pressed.GetComponent<Collider>();
                        SetTouch(TouchPhase.Began, Vector2.zero);
                        Touch(pressed, "OnPress", true);
                        return "";
                    case "release":
                        Need(args, 2);
                        SetTouch(TouchPhase.Ended, Vector2.zero);
                        Touch(Find(args[1]), "OnPress", false);
                        return "";
                    case "drag":
                        Need(args, 4);
                        // A finger moves a few pixels a frame: the drag goes in steps of at most
                        // DragStep, one a frame.
                        GameObject dragged = Find(args[1]);
                        Vector2 total = new Vector2(Number(args[2]), Number(args[3]));
                        int steps = Math.Max(1, (int)Math.Ceiling(total.magnitude / DragStep));
                        Vector2 delta = total * (1f / steps);
                        for (int i = 0; i < steps; i++)
                        {
                            if (i > 0) Frame();
                            SetTouch(TouchPhase.Moved, delta);
                            Touch(dragged, "OnDrag", delta);
                        }
                        return "";
                    case "type":
                        Need(args, 2);
                        UIInput input = Get<UIInput>(Find(args[1]));
                        input.text = args.Count > 2 ? string.Join(" ", args.GetRange(2, args.Count - 2)) : "";
                        // The touched input holds the keyboard, so `key Return` submits it.
                        input.selected = true;
                        return "";
                    case "slider":
                        Need(args, 3);
                        Get<UISlider>(Find(args[1])).sliderValue = Number(args[2]);
                        return "";
                    case "key":
                        Need(args, 2);
                        if (string.Equals(args[1], "Return", StringComparison.OrdinalIgnoreCase))
                        {
                            // The keyboard's Enter goes to the input that holds it.
                            if (UICamera.selectedObject != null) UICamera.selectedObject.SendMessage("OnInput", "\n", SendMessageOptions.DontRequireReceiver);
                            return "";
                        }
                        KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), args[1], true);
                        Input.SetKey(key, true);
                        Frame();
                        Input.SetKey(key, false);
                        return "";
                    case "wait":
                        Need(args, 2);
                        RunFrames(Number(args[1]));
                        return "";
                    case "quit":
                        QuitRequested = true;
                        return "";
                    default:
                        return "unknown command: " + cmd + " (show, click, type, press, drag, release, slider, key, wait, quit)\n";
                }
            }
            catch (Exception e)
            {
                return cmd + ": " + e.Message + "\n";
            }
        }

        // What UICamera does for a touch on go: the message to it, with the UI camera as the
        // current camera and the touch's pressed object set while it is handled.
        void Touch(GameObject go, string message, object value)
        {
            GameObject cameraObject = GameObject.Find(UIRootPath + "/Camera");
            UICamera.currentCamera = cameraObject == null ? null : cameraObject.GetComponent<Camera>();
            UICamera.currentTouch = new UICamera.MouseOrTouch();
            UICamera.currentTouch.pressed = go;
            try
            {
                go.SendMessage(message, value ?? go, SendMessageOptions.DontRequireReceiver);
            }
            finally
            {
                UICamera.currentTouch = null;
                UICamera.currentCamera = null;
            }
        }

        static GameObject Find(string path)
        {
            GameObject go = GameObject.Find(path);
            if (go == null) throw new ArgumentException("no active object " + path);
            return go;
        }

        static T Get<T>(GameObject go) where T : Component
        {
            T c = go.GetComponent<T>();
            if (c == null) throw new ArgumentException(go.name + " has no " + typeof(T).Name);
            return c;
        }

        static void Need(List<string> args, int count)
        {
            if (args.Count < count) throw new ArgumentException("needs " + (count - 1) + " argument(s)");
        }

        static float Number(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        // The active objects under path, one a line, indented by depth, with their scripts, their
        // place in their parent (when not at its origin) and their label or input text.
        public static string Show(string path)
        {
            StringBuilder sb = new StringBuilder();
            Write(sb, Find(path), 0);
            return sb.ToString();
        }

        static void Write(StringBuilder sb, GameObject go, int depth)
        {
            sb.Append(' ', depth * 2).Append(go.name);
            List<string> names = new List<string>();
            foreach (Component c in go.GetComponents<Component>())
            {
                if (!(c is Transform)) names.Add(c.GetType().Name);
            }
            if (names.Count > 0) sb.Append(" [").Append(string.Join(" ", names)).Append(']');
            Vector3 p = go.transform.localPosition;
            if (p.x != 0 || p.y != 0) sb.Append(string.Format(CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##})", p.x, p.y));
            UILabel label = go.GetComponent<UILabel>();
            if (label != null) sb.Append(" \"").Append(Escape(label.text)).Append('"');
            UIInput input = go.GetComponent<UIInput>();
            if (input != null) sb.Append(" input=\"").Append(Escape(input.text)).Append('"');
            sb.Append('\n');
            for (int i = 0; i < go.transform.childCount; i++)
            {
                GameObject child = go.transform.GetChild(i).gameObject;
                if (child.activeSelf) Write(sb, child, depth + 1);
            }
        }

        static string Escape(string s)
        {
            return s == null ? "" : s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        // Words separated by spaces; "double quotes" keep spaces in one word.
        static List<string> Split(string line)
        {
            List<string> words = new List<string>();
            StringBuilder word = null;
            bool quoted = false;
            foreach (char c in line ?? "")
            {
                if (c == '"') { quoted = !quoted; if (word == null) word = new StringBuilder(); }
                else if (c == ' ' && !quoted) { if (word != null) words.Add(word.ToString()); word = null; }
                else { if (word == null) word = new StringBuilder(); word.Append(c); }
            }
            if (word != null) words.Add(word.ToString());
            return words;
        }
    }
}
