// Stand-in for the Unity engine (UnityEngine): Debug, writing log lines to standard output and errors to standard error. Nothing is drawn or heard.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine("[Log] " + Text(message));
        }

        public static void LogWarning(object message)
        {
            Console.Out.WriteLine("[Warning] " + Text(message));
        }

        public static void LogWarning(object message, Object context)
        {
            LogWarning(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("[Error] " + Text(message));
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }
}
