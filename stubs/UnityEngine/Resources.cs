// Stand-in for the Unity engine (UnityEngine): Resources, serving the assets the host registered by path. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            return path != null && assets.TryGetValue(path, out asset) && asset ? asset : null;
        }
    }
}
