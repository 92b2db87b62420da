// Plain stand-in for the Brivelin.CyUtil logger (not rebuilt): writes each entry as one line to
// System.Diagnostics.Trace. Written for this project from the callers in CyroLor and
// Brivelin.CyApp.
using System;
using System.Diagnostics;

namespace Brivelin.CyUtil
{
    /// <summary>
    /// The kind of a log entry; Error and ERROR, Debug and eDebug are spellings used by different callers.
    /// </summary>
    public enum LoggingType
    {
        Debug,
        eDebug,
        eDisplay,
        Warning,
        Error,
        ERROR
    }

    /// <summary>
    /// Writes log entries to System.Diagnostics.Trace as "[type] source.method: message".
    /// </summary>
    public static class Logging
    {
        public static void Log(object sender, Exception exception)
        {
            Write(sender, null, Describe(exception), LoggingType.Error);
        }

        public static void Log(object sender, string message)
        {
            Write(sender, null, message, LoggingType.Debug);
        }

        public static void Log(object sender, string message, LoggingType type)
        {
            Write(sender, null, message, type);
        }

        public static void Log(object sender, string method, string message, LoggingType type)
        {
            Write(sender, method, message, type);
        }

        public static void Log(object sender, string message, Exception exception, LoggingType type)
        {
            Write(sender, null, message + ": " + Describe(exception), type);
        }

        private static string Describe(Exception exception)
        {
            return exception == null ? "(no exception)" : exception.GetType().Name + ": " + exception.Message;
        }

        private static void Write(object sender, string method, string message, LoggingType type)
        {
            string source = sender == null ? string.Empty : sender.GetType().FullName;
            if (!string.IsNullOrEmpty(method))
                source = source.Length == 0 ? method : source + "." + method;
            Trace.WriteLine("[" + type + "] " + (source.Length == 0 ? string.Empty : source + ": ") + message);
        }
    }
}
