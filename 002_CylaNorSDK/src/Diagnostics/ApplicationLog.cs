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
            Trace.TraceError(ex.Source + ": " + ex);
        }

        /// <summary>
        /// Writes a trace entry; a text without arguments is written as it is.
        /// </summary>
        public static void WriteTrace(string format, params object[] args)
        {
            Trace.TraceInformation(Format(format, args));
        }

        /// <summary>
        /// Writes a warning; a text without arguments is written as it is.
        /// </summary>
        public static void WriteWarning(string format, params object[] args)
        {
            Trace.TraceWarning(Format(format, args));
        }

        private static string Format(string format, object[] args)
        {
            return (args == null || args.Length == 0) ? format : string.Format(format, args);
        }
    }
}
