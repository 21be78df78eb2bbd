// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI buttons hit-tested against the mouse (GUI y runs down from the top). Nothing is drawn or heard.
namespace UnityEngine
{
    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            return Pressed(position);
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            return Pressed(position);
        }

        public static void Box(Rect position, string text)
        {
        }

        // The mouse button went down this frame inside the rect.
        static bool Pressed(Rect position)
        {
            Vector3 mouse = Input.mousePosition;
            return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
        }
    }

    public class GUIStyle
    {
        static readonly GUIStyle s_None = new GUIStyle();

        internal GUIStyle()
        {
        }

        public static GUIStyle none { get { return s_None; } }
    }
}
