// Stand-in for the Unity engine (UnityEngine): namespaces the project imports but uses nothing from. Nothing is drawn or heard.
namespace UnityEngine.SceneManagement
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace UnityEngine.Rendering
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace UnityEngine.Serialization
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace UnityEditor
{
    internal static class NamespacePlaceholder
    {
    }
}
