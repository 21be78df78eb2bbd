// Stand-in for the Unity engine (UnityEngine): fixed device figures. Nothing is drawn or heard.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static int graphicsMemorySize { get { return 1024; } }
        public static int graphicsPixelFillrate { get { return 2000; } }
        public static int systemMemorySize { get { return 2048; } }
    }
}
