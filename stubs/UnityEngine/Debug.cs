// Stand-in for Unity's UnityEngine.Debug: log messages go to Application.logMessageReceived; errors and
// exceptions are also written to stderr. A release build: isDebugBuild is false.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild => false;

        public static void Log(object message) { Write(message, "", LogType.Log); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Write(message, "", LogType.Warning); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Write(message, "", LogType.Error); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }

        static void Write(object message, string stackTrace, LogType type)
        {
            var text = message == null ? "Null" : message.ToString();
            if (type == LogType.Error || type == LogType.Exception) Console.Error.WriteLine(type + ": " + text + (stackTrace.Length > 0 ? "\n" + stackTrace : ""));
            Application.RaiseLog(text, stackTrace, type);
        }
    }
}
