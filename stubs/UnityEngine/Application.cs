// Stand-in for the Unity engine (UnityEngine): Application (play state, data folder, level loading by build index). Nothing is drawn or heard.
namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying
        {
            get { return true; }
        }

        public static string persistentDataPath
        {
            get { return EngineHost.PersistentDataPath; }
        }

        public static int loadedLevel { get; internal set; }

        // The load happens at the end of the frame.
        public static void LoadLevel(int index)
        {
            EngineHost.RequestLoad(index, null);
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            var op = new AsyncOperation();
            EngineHost.RequestLoad(index, op);
            return op;
        }
    }
}
