// Stand-in for the Unity engine (UnityEngine): the host's hands on the device (screen, touches, mouse, keys, accelerometer, keyboard, random seed). Nothing is drawn or heard.
namespace UnityEngine
{
    public static partial class EngineHost
    {
        public static void SetScreen(int width, int height)
        {
            Screen.Set(width, height);
        }

        // The touches seen from the next frame on; Began/Moved rest as Stationary after one frame, Ended/Canceled go.
        public static void SetTouches(params Touch[] touches)
        {
            UnityEngine.Input.SetTouches(touches);
        }

        // Screen pixels, origin bottom-left; a change of held gives GetMouseButtonDown/Up in the next frame.
        public static void SetMouse(Vector3 position, bool held)
        {
            UnityEngine.Input.SetMouse(position, held);
        }

        // Down for the next frame only.
        public static void PressKey(KeyCode key)
        {
            UnityEngine.Input.PressKey(key);
        }

        public static void SetAcceleration(Vector3 acceleration)
        {
            UnityEngine.Input.SetAcceleration(acceleration);
        }

        // The keyboard last opened by TouchScreenKeyboard.Open (null when none); the host sets its text.
        public static TouchScreenKeyboard Keyboard
        {
            get { return TouchScreenKeyboard.current; }
        }

        // The user pressed Done on the open keyboard.
        public static void CloseKeyboard()
        {
            TouchScreenKeyboard keyboard = TouchScreenKeyboard.current;
            if (keyboard != null)
            {
                keyboard.done = true;
                keyboard.active = false;
            }
        }

        public static void SeedRandom(int seed)
        {
            UnityEngine.Random.Seed(seed);
        }

        // Called by Reset().
        internal static void ResetInput()
        {
            UnityEngine.Input.Reset();
            Screen.Reset();
            TouchScreenKeyboard.current = null;
            UnityEngine.Random.Seed(UnityEngine.Random.DefaultSeed);
            QualitySettings.Reset();
            Physics.ResetState();
            Gizmos.color = Color.white;
        }
    }
}
