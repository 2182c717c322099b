// Stand-in for the Unity engine: Debug. Messages go to stderr and to the handler registered with
// Application.RegisterLogCallback.
using System;

namespace UnityEngine
{
    public sealed class Debug
    {
        /// <summary>
        /// In this stub, this is always true; Unity gives true only in the Editor and in
        /// development builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message)
        {
            Write(LogType.Log, message == null ? "Null" : message.ToString(), Environment.StackTrace);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message == null ? "Null" : message.ToString(), Environment.StackTrace);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message == null ? "Null" : message.ToString(), Environment.StackTrace);
        }

        // What Unity logs for an exception a script throws from a message, Invoke or coroutine.
        internal static void LogException(Exception e)
        {
            Write(LogType.Exception, e.GetType().Name + ": " + e.Message, e.StackTrace ?? "");
        }

        /// <summary>
        /// This stub draws nothing; Unity shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        [ThreadStatic] static bool s_InCallback;

        static void Write(LogType type, string message, string stackTrace)
        {
            string prefix;
            switch (type)
            {
                case LogType.Log: prefix = "[log] "; break;
                case LogType.Warning: prefix = "[warning] "; break;
                case LogType.Exception: prefix = "[exception] "; break;
                default: prefix = "[error] "; break;
            }
            Console.Error.WriteLine(prefix + message);
            if (type == LogType.Exception) Console.Error.WriteLine(stackTrace);
            Application.LogCallback handler = Application.s_LogCallback;
            if (handler == null || s_InCallback || Environment.CurrentManagedThreadId != Application.s_LogThread) return;
            s_InCallback = true;
            try
            {
                handler(message, stackTrace, type);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("[exception] in log callback: " + e);
            }
            finally
            {
                s_InCallback = false;
            }
        }
    }
}
