// Stand-in for the Unity engine: UnityEngine.Debug (one line to standard output), headless.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message);

        public static void LogError(object message) => Console.Out.WriteLine("Error: " + message);
    }
}
