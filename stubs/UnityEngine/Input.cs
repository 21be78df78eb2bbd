// Stand-in for the Unity engine (UnityEngine): touches, mouse, keys and accelerometer as fed by the host for each frame. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Menu = 319,
        Mouse0 = 323
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        static readonly Vector3 DefaultAcceleration = new Vector3(0f, 0f, -1f);

        // What the frame sees.
        static Touch[] s_Touches = new Touch[0];
        static bool s_Held, s_Down, s_Up;
        static HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

        // What the host set since the last frame began.
        static Touch[] s_PendingTouches;
        static bool s_HostHeld, s_PendingDown, s_PendingUp;
        static HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
        static Vector3 s_MousePosition;
        static Vector3 s_Acceleration = DefaultAcceleration;

        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
        public static int touchCount { get { return s_Touches.Length; } }
        public static Vector3 mousePosition { get { return s_MousePosition; } }
        public static Vector3 acceleration { get { return s_Acceleration; } }

        /// <summary>
        /// Only button 0 is ever set here, so buttons 1 and 2, which Unity reports, always read
        /// false.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && s_Held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }
        public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }

        internal static void SetTouches(Touch[] touches)
        {
            s_PendingTouches = (Touch[])(touches ?? new Touch[0]).Clone();
        }

        // A press and a release between two frames both show in the next frame.
        internal static void SetMouse(Vector3 position, bool held)
        {
            s_MousePosition = position;
            if (held && !s_HostHeld)
            {
                s_PendingDown = true;
            }
            if (!held && s_HostHeld)
            {
                s_PendingUp = true;
            }
            s_HostHeld = held;
        }

        internal static void PressKey(KeyCode key)
        {
            s_PendingKeys.Add(key);
        }

        internal static void SetAcceleration(Vector3 acceleration)
        {
            s_Acceleration = acceleration;
        }

        internal static void BeginFrame()
        {
            s_Held = s_HostHeld;
            s_Down = s_PendingDown;
            s_Up = s_PendingUp;
            s_PendingDown = false;
            s_PendingUp = false;
            HashSet<KeyCode> keys = s_KeysDown;
            s_KeysDown = s_PendingKeys;
            s_PendingKeys = keys;
            s_PendingKeys.Clear();
            if (s_PendingTouches != null)
            {
                s_Touches = s_PendingTouches;
                s_PendingTouches = null;
            }
        }

        // Began and Moved touches rest as Stationary; Ended and Canceled ones go away.
        internal static void EndFrame()
        {
            s_Down = false;
            s_Up = false;
            s_KeysDown.Clear();
            List<Touch> rest = new List<Touch>();
            foreach (Touch t in s_Touches)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                {
                    continue;
                }
                Touch still = t;
                still.phase = TouchPhase.Stationary;
                still.deltaPosition = Vector2.zero;
                rest.Add(still);
            }
            s_Touches = rest.ToArray();
        }

        internal static void Reset()
        {
            s_Touches = new Touch[0];
            s_PendingTouches = null;
            s_Held = s_Down = s_Up = false;
            s_HostHeld = s_PendingDown = s_PendingUp = false;
            s_KeysDown.Clear();
            s_PendingKeys.Clear();
            s_MousePosition = Vector3.zero;
            s_Acceleration = DefaultAcceleration;
        }
    }
}
