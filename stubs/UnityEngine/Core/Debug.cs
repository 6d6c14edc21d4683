// Stands in for the Unity engine: Debug, logging to standard output; drawing does nothing.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true)
        {
        }

        /// <summary>Prints the message (warnings, errors and exceptions with a prefix) and hands it to Application.logMessageReceived.</summary>
        static void Write(LogType type, object message)
        {
            var exception = message as Exception;
            string text = exception != null ? exception.GetType().Name + ": " + exception.Message : message == null ? "Null" : message.ToString();
            string prefix = type == LogType.Log ? "" : type + ": ";
            Console.WriteLine(prefix + (exception != null ? exception.ToString() : text));
            // Messages that are not exceptions reach logMessageReceived with an empty stack trace
            // here, while Unity passes the stack trace of the logging call.
            Application.Report(text, exception != null ? exception.StackTrace : "", type);
        }
    }
}
