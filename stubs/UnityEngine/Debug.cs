// Stand-in for UnityEngine (the Unity engine): the console log, written to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        /// <summary>Also recorded in Host.Exceptions.</summary>
        public static void LogException(Exception exception)
        {
            Host.s_exceptions.Add(exception);
            Console.Error.WriteLine(exception);
        }
    }
}
