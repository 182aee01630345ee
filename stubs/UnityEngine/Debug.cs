// Stand-in for Unity's Debug (UnityEngine): logs to the console and raises Application.logMessageReceived.
using System;

namespace UnityEngine {
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug {
        /// <summary>
        /// isDebugBuild is always false in this stub, while Unity gives true in the Editor and in
        /// development builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { Write(LogType.Log, message, null); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args), null); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args), null); }
        public static void LogError(object message) { Write(LogType.Error, message, null); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args), null); }

        public static void LogException(Exception exception) { LogException(exception, null); }

        public static void LogException(Exception exception, Object context) {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty);
        }

        private static void Write(LogType type, object message, string stackTrace) {
            var text = message == null ? "Null" : message.ToString();
            if (stackTrace == null) { stackTrace = Application.HasLogListeners ? Environment.StackTrace : string.Empty; }
            var line = type == LogType.Log ? text : "[" + type + "] " + text;
            if (type == LogType.Log || type == LogType.Warning) { Console.Out.WriteLine(line); } else { Console.Error.WriteLine(line); }
            if (type == LogType.Exception) { Console.Error.WriteLine(stackTrace); }
            Application.RaiseLog(text, stackTrace, type);
        }
    }
}
