/*
 * Forwards messages to System.Diagnostics.Trace as information or as errors; an error entry
 * appends a new line and the exception's full text.
 */
using System;
using System.Diagnostics;

namespace torneTec.SessionManagerGUI.Logging
{
    public static class TraceLogger
    {
        public static void LogInfo(string message)
        {
            Trace.TraceInformation(message);
        }

        public static void LogExceptionAsError(string message, Exception exception)
        {
            Trace.TraceError(message + Environment.NewLine + exception);
        }
    }
}
