// Stand-in for the Unity engine (UnityEngine): the device screen, sized by the host. Nothing is drawn or heard.
namespace UnityEngine
{
    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    public static class Screen
    {
        internal const int DefaultWidth = 640;
        internal const int DefaultHeight = 1136;

        static int s_Width = DefaultWidth;
        static int s_Height = DefaultHeight;
        static ScreenOrientation s_Orientation = ScreenOrientation.Portrait;

        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }

        // Turning the device between portrait and landscape swaps the screen's sides.
        public static ScreenOrientation orientation
        {
            get { return s_Orientation; }
            set
            {
                // The sides swap at once in this stub. On a device, Unity changes width and height
                // only after the screen has actually turned. Unknown and AutoRotation leave the
                // sizes as they are here.
                bool landscape = value == ScreenOrientation.LandscapeLeft || value == ScreenOrientation.LandscapeRight;
                bool portrait = value == ScreenOrientation.Portrait || value == ScreenOrientation.PortraitUpsideDown;
                if ((landscape && s_Width < s_Height) || (portrait && s_Width > s_Height))
                {
                    int w = s_Width;
                    s_Width = s_Height;
                    s_Height = w;
                }
                s_Orientation = value;
            }
        }

        internal static void Set(int width, int height)
        {
            s_Width = width;
            s_Height = height;
        }

        internal static void Reset()
        {
            s_Width = DefaultWidth;
            s_Height = DefaultHeight;
            s_Orientation = ScreenOrientation.Portrait;
        }
    }
}
