// Stand-in for UnityEngine's Debug (engine stand-in, not the real engine).
using System;

namespace UnityEngine
{
    // Logs and warnings go to the standard output, errors and exceptions to the standard error, without a prefix
    // (as in a player log).
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(Text(message));
        }

        public static void Log(object message, Object context)
        {
            Console.Out.WriteLine(Text(message));
        }

        public static void LogFormat(string format, params object[] args)
        {
            Console.Out.WriteLine(string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Console.Out.WriteLine(Text(message));
        }

        public static void LogWarning(object message, Object context)
        {
            Console.Out.WriteLine(Text(message));
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            Console.Out.WriteLine(string.Format(format, args));
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(Text(message));
        }

        public static void LogError(object message, Object context)
        {
            Console.Error.WriteLine(Text(message));
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Console.Error.WriteLine(string.Format(format, args));
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }

        public static void LogException(Exception exception, Object context)
        {
            Console.Error.WriteLine(exception);
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }
}
