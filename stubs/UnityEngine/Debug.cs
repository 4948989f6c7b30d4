// Stand-in for Unity's UnityEngine.Debug: log messages go to Application.logMessageReceived; errors and
// exceptions are also written to stderr. A release build: isDebugBuild is false.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild => false;

        public static void Log(object message) { Write(message, "", LogType.Log); }
        public static void LogWarning(object message) { Write(message, "", LogType.Warning); }
        public static void LogError(object message) { Write(message, "", LogType.Error); }
        public static void LogException(Exception exception) { Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception); }

        static void Write(object message, string stackTrace, LogType type)
        {
            var text = message == null ? "Null" : message.ToString();
            if (type == LogType.Error || type == LogType.Exception) Console.Error.WriteLine(type + ": " + text + (stackTrace.Length > 0 ? "\n" + stackTrace : ""));
            Application.RaiseLog(text, stackTrace, type);
        }
    }
}
