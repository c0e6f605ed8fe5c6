// Stand-in for Unity's Debug (UnityEngine): log lines go to PlayerLoop.Log (and the console when echoing); drawing is a no-op.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { PlayerLoop.Write(Text(message)); }
        public static void LogWarning(object message) { PlayerLoop.Write("Warning: " + Text(message)); }
        public static void LogError(object message) { PlayerLoop.Write("Error: " + Text(message)); }
        public static void LogException(Exception exception) { PlayerLoop.Write("Exception: " + exception); }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }
}
