// Engine stand-in (UnityEngine): the log. Lines go to the console (from any thread) and to
// Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        static readonly object sLock = new object();

        public static void Log(object message) { Write(message, LogType.Log); }
        public static void LogWarning(object message) { Write(message, LogType.Warning); }
        public static void LogError(object message) { Write(message, LogType.Error); }
        public static void LogException(Exception exception) { Write(exception, LogType.Exception); }

        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            // For an exception, the stack passed on is the logging call's own stack rather than
            // the exception's, unlike Unity, which reports where the exception was thrown.
            string stack = type == LogType.Exception || type == LogType.Error ? Environment.StackTrace : "";
            lock (sLock)
            {
                Console.WriteLine(Prefix(type) + text);
                Application.RaiseLog(text, stack, type);
            }
        }

        static string Prefix(LogType type)
        {
            switch (type)
            {
                case LogType.Error: return "[Error] ";
                case LogType.Warning: return "[Warning] ";
                case LogType.Exception: return "[Exception] ";
                default: return "";
            }
        }
    }
}
