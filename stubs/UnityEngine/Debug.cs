// Stand-in for UnityEngine's Debug (the engine is not available here): writes to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Error("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Error("Exception: " + exception); }

        private static void Error(string text)
        {
            Host.errors.Add(text);
            Console.Error.WriteLine(text);
        }
    }
}
