// Stand-in for the Unity engine (UnityEngine): Time, advanced by EngineHost.Step (simulated, not the wall clock). Nothing is drawn or heard.
namespace UnityEngine
{
    public static class Time
    {
        internal static double realtime;

        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float realtimeSinceStartup
        {
            get { return (float)realtime; }
        }

        public static float timeScale { get; set; } = 1f;

        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static int frameCount;

        internal static void ResetState()
        {
            realtime = 0;
            time = 0f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }
}
