// Stand-in for the Unity engine (UnityEngine): editor gizmo drawing, kept as no-ops. Nothing is drawn or heard.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
