// Stand-in for the Unity engine: Input. There is no screen or keyboard: touches, keys, mouse
// buttons and the mouse position are what the Player sets through the setters below.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public sealed class Input
    {
        // A key or button is held while true; "down" is true in the first frame after it was
        // pressed, "up" in the first frame after it was released.
        sealed class State
        {
            public bool held;
            public int downFrame = -1;
            public int upFrame = -1;
        }

        static readonly Dictionary<KeyCode, State> s_Keys = new Dictionary<KeyCode, State>();
        static readonly State[] s_Buttons = { new State(), new State(), new State() };
        static Touch[] s_Touches = new Touch[0];

        public static bool multiTouchEnabled { get; set; }

        public static Vector3 mousePosition { get; set; }

        public static int touchCount { get { return s_Touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return s_Touches[index];
        }

        // For the Player: the touches of the coming frames (none by default).
        public static void SetTouches(params Touch[] touches)
        {
            s_Touches = touches ?? new Touch[0];
        }

        // For the Player: presses (true) or releases (false) a key.
        public static void SetKey(KeyCode key, bool down)
        {
            State s;
            if (!s_Keys.TryGetValue(key, out s)) s_Keys[key] = s = new State();
            Set(s, down);
        }

        // For the Player: presses (true) or releases (false) mouse button 0, 1 or 2.
        public static void SetMouseButton(int button, bool down)
        {
            Set(s_Buttons[button], down);
        }

        static void Set(State s, bool down)
        {
            if (s.held == down) return;
            s.held = down;
            int frame = Time.frameCount + 1;
            if (down) s.downFrame = frame;
            else s.upFrame = frame;
        }

        public static bool GetKey(KeyCode key)
        {
            State s;
            return s_Keys.TryGetValue(key, out s) && s.held;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            State s;
            return s_Keys.TryGetValue(key, out s) && s.downFrame == Time.frameCount;
        }

        public static bool GetMouseButton(int button)
        {
            return button >= 0 && button < s_Buttons.Length && s_Buttons[button].held;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button >= 0 && button < s_Buttons.Length && s_Buttons[button].downFrame == Time.frameCount;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button >= 0 && button < s_Buttons.Length && s_Buttons[button].upFrame == Time.frameCount;
        }
    }
}
