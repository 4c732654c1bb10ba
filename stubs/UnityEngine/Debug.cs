// Stand-in for UnityEngine's Debug (engine stand-in, not the real engine).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(Text(message));
        }

        public static void LogWarning(object message)
        {
            // Written to standard output like Log, with no warning level.
            Console.Out.WriteLine(Text(message));
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(Text(message));
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }
}
