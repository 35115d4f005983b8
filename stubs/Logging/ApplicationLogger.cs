// Stand-in for the LORRIVEX.Logging library (not served by any registry), written from the calls in src/:
// the two log levels, each with and without an exception, written to System.Diagnostics.Trace.
using System;
using System.Diagnostics;

namespace LORRIVEX.Logging
{
    public static class ApplicationLogger
    {
        public static void LogError(string message) { Write("ERROR", message, null); }

        public static void LogError(string message, Exception exception) { Write("ERROR", message, exception); }

        public static void LogDebug(string message) { Write("DEBUG", message, null); }

        public static void LogDebug(string message, Exception exception) { Write("DEBUG", message, exception); }

        private static void Write(string level, string message, Exception exception)
        {
            Trace.WriteLine(exception == null ? string.Format("{0}: {1}", level, message) : string.Format("{0}: {1} {2}", level, message, exception));
        }
    }
}
