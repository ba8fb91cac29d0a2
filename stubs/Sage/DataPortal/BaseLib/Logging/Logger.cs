// Stand-in for the maker's Web API base (Sage.DataPortal.BaseLib.Logging): the application log, written from its
// callers. Entries go to System.Diagnostics.Trace, so the host's trace listeners receive them.
using System;
using System.Diagnostics;

namespace Sage.DataPortal.BaseLib.Logging
{
    public static class Logger
    {
        public static void Debug(string message)
        {
            Trace.WriteLine(message, "Debug");
        }

        public static void Info(string message)
        {
            Trace.TraceInformation(message);
        }

        public static void Warn(string message)
        {
            Trace.TraceWarning(message);
        }

        public static void Error(string message, Exception exception = null)
        {
            Trace.TraceError(exception == null ? message : message + " " + exception);
        }
    }
}
