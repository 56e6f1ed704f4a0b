// Stand-in for UnityEngine.Debug (Unity can't be had here): messages are printed.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        // Where messages go; the host or a test may point it elsewhere.
        public static TextWriter Output = Console.Out;

        // Errors logged so far (a run that went well logged none).
        public static int ErrorCount;

        public static void Log(object message)
        {
            Output.WriteLine("Log: " + message);
        }

        public static void LogWarning(object message)
        {
            Output.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            // Unity keeps no such count.
            ErrorCount++;
            Output.WriteLine("Error: " + message);
        }
    }
}
