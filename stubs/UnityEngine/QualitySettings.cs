// Stand-in for the Unity engine (UnityEngine): the chosen quality level. Nothing is drawn or heard.
namespace UnityEngine
{
    public static class QualitySettings
    {
        static int s_Level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            s_Level = index;
        }

        internal static void Reset()
        {
            s_Level = 0;
        }
    }
}
