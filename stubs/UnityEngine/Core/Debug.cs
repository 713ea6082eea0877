// Stand-in for UnityEngine.Debug (Unity engine): each log is one line on standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string level, object message)
        {
            Console.Out.WriteLine(level + (message == null ? "Null" : message.ToString()));
        }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
        /// <summary>
        /// Only prints a line here, whereas Unity pauses the editor.
        /// </summary>
        public static void Break() { Write("", "Debug.Break"); }
    }
}
