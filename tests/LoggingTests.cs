/*
 * Checks that both TraceLogger methods reach registered trace listeners with their level names,
 * their messages, and the exception's type and message.
 */
using System;
using System.Diagnostics;
using System.IO;
using torneTec.SessionManagerGUI.Logging;
using Xunit;

namespace torneTec.SessionManagerGUI.LicBNotify.Tests
{
    public class LoggingTests
    {
        [Fact]
        public void InfoAndExceptionsReachTheTraceListeners()
        {
            var written = new StringWriter();
            var listener = new TextWriterTraceListener(written);
            // Trace.Listeners is process-wide, so the listener is removed in finally to stop it
            // capturing output from other code.
            Trace.Listeners.Add(listener);
            try
            {
                TraceLogger.LogInfo("Starting LicBNotify.");
                TraceLogger.LogExceptionAsError("LicBNotify. Exception occurred.", new InvalidOperationException("broken"));
                // Flushing makes sure all written text is in the StringWriter before it is read.
                listener.Flush();
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            var log = written.ToString();
            Assert.Contains("Information", log);
            Assert.Contains("Starting LicBNotify.", log);
            Assert.Contains("Error", log);
            Assert.Contains("LicBNotify. Exception occurred.", log);
            // This text comes from appending the exception itself, whose ToString begins with its
            // type name and message.
            Assert.Contains("InvalidOperationException: broken", log);
        }
    }
}
