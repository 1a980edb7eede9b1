using System;
using System.Diagnostics;

namespace CylaNor.SDK.Diagnostics
{
    /// <summary>
    /// The application log of the SDK. Entries go to System.Diagnostics.Trace, so any trace
    /// listener that the application configures receives them.
    /// </summary>
    public static class ApplicationLog
    {
        /// <summary>
        /// Writes an exception with its source and inner exceptions as an error.
        /// </summary>
        public static void WriteException(Exception ex)
        {
            if (ex == null) { return; }
            Trace.TraceError("{0}: {1}", ex.Source, ex.ToString());
        }

        /// <summary>
        /// Writes a trace entry.
        /// </summary>
        public static void WriteTrace(string format, params object[] args)
        {
            Trace.TraceInformation(format, args);
        }

        /// <summary>
        /// Writes a warning.
        /// </summary>
        public static void WriteWarning(string format, params object[] args)
        {
            Trace.TraceWarning(format, args);
        }
    }
}
