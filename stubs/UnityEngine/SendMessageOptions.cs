// Stand-in for the Unity engine (UnityEngine): SendMessageOptions. Nothing is drawn or heard.
namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
