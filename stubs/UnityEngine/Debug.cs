// Stand-in for UnityEngine.Debug: log lines to the console ("[Log] msg", "[Warning] msg", "[Error] msg").
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's LogType also has Assert (1), which this stub leaves out.
    /// </summary>
    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        static readonly object s_Lock = new object();

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { LogException(exception, null); }
        /// <summary>
        /// The context argument is ignored here. In Unity it links the console entry to that
        /// object.
        /// </summary>
        public static void LogException(Exception exception, Object context)
        {
            if (exception == null) return;
            Emit(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.ToString());
        }

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Emit(type, text, "");
        }

        static void Emit(LogType type, string condition, string stackTrace)
        {
            string prefix;
            switch (type)
            {
                case LogType.Log: prefix = "[Log] "; break;
                case LogType.Warning: prefix = "[Warning] "; break;
                default: prefix = "[Error] "; break;
            }
            string line = type == LogType.Exception ? prefix + stackTrace : prefix + condition;
            lock (s_Lock) Console.Out.WriteLine(line);
        }
    }
}
