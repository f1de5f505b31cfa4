// Stand-in for UnityEngine: the log, written to standard error so standard output stays the host's.
using System;

namespace UnityEngine
{
    public static partial class Debug
    {
        public static Action<string, string> LogWritten;

        static void Write(string level, object message)
        {
            var text = message?.ToString() ?? "Null";
            LogWritten?.Invoke(level, text);
            Console.Error.WriteLine($"[{level}] {text}");
        }

        public static void Log(object message) => Write("Log", message);
        /// <summary>
        /// The context is ignored in this stub; Unity uses it to tie the message to that object in
        /// the Console.
        /// </summary>
        public static void Log(object message, Object context) => Write("Log", message);
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogWarning(object message, Object context) => Write("Warning", message);
        public static void LogError(object message) => Write("Error", message);
        public static void LogError(object message, Object context) => Write("Error", message);
        public static void LogException(Exception exception) => Write("Exception", exception);
        public static void LogException(Exception exception, Object context) => Write("Exception", exception);
        public static void LogFormat(string format, params object[] args) => Write("Log", string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => Write("Warning", string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => Write("Error", string.Format(format, args));
        public static void Assert(bool condition) { if (!condition) Write("Assert", "Assertion failed"); }
    }
}
