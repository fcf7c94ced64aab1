using System;
using System.Text.RegularExpressions;

using log4net;

namespace TorvaZa.Logging
{
    /// <summary>
    /// Wrapper for logging using log4net.  This class
    /// will hold our static singTons for logging that our library will use
    /// to enable autoconfiguration of the logging facility
    /// </summary>
    public static class LogWrapper
    {
        private const string STRING_LOG_ROOTNAME = "ra.viewe";
        private const string STRING_LOG_DIBQUERY_GENERAL = "ra.viewe.dibquery.general";
        private const string STRING_LOG_DIBQUERY_STARTUP = "ra.viewe.startup.dibquery";
        private const string STRING_LOG_DIBQUERY_EXCEPTIONS = "ra.viewe.dibquery.exceptions";
        private const string STRING_LOG_DIBQUERY_INTERFACE = "ra.viewe.interface.dibquery";
        
        private const string STRING_LOG_DIB_GENERAL = "ra.viewe.dib.general";
        private const string STRING_LOG_DIB_STARTUP = "ra.viewe.startup.dib";
        private const string STRING_LOG_DIB_EXCEPTIONS = "ra.viewe.dib.exceptions";
        private const string STRING_LOG_DIB_INTERFACE = "ra.viewe.interface.dib";

        // wrapping any logger calls from 
        // dibquery to dib id lookups
        private const string STRING_LOG_DIBQUERY_DIB_INTERFACE = "ra.viewe.interface.dibquery.dib";
        private const string STRING_LOG_SESSION_MANAGER_INTERFACE = "ra.viewe.interface.sessionmanager.dibquery";
        private const string STRING_LOG_QUERY_SESSION_INTERFACE = "ra.viewe.interface.querysession.dibquery";
        private const string STRING_LOG_EDIT_SESSION_INTERFACE = "ra.viewe.interface.editsession.dibquery";

        /// <summary>
        /// Logger at STRING_LOG_DIBQUERY_GENERAL
        /// </summary>
        public static ILog DibQueryGeneralLog;
        
        /// <summary>
        /// Logger at STRING_LOG_DIBQUERY_STARTUP
        /// </summary>
        public static ILog DibQueryStartUpLog;

        /// <summary>
        /// Logger at STRING_LOG_DIBQUERY_EXCEPTIONS
        /// </summary>
        public static ILog DibQueryExceptionLog;

        /// <summary>
        /// Logger at STRING_LOG_DIBQUERY_INTERFACE
        /// </summary>
        public static ILog DibQueryInterfaceLog;

        /// <summary>
        /// Logger at STRING_LOG_DIB_STARTUP
        /// </summary>
        public static ILog DibStartUpLog;

        /// <summary>
        /// Logger at STRING_LOG_DIB_GENERAL
        /// </summary>
        public static ILog DibGeneralLog;

        /// <summary>
        /// Logger at STRING_LOG_DIB_EXCEPTIONS
        /// </summary>
        public static ILog DibExceptionLog;

        /// <summary>
        /// Logger at STRING_LOG_DIB_INTERFACE
        /// </summary>
        public static ILog DibInterfaceLog;

        /// <summary>
        /// Logger at STRING_LOG_DIBQUERY_DIB_INTERFACE
        /// </summary>
        public static ILog DibQueryDibInterfaceLog;

        /// <summary>
        /// Helper class that wraps the Session Manager Log 
        /// </summary>
        public static ILog SessionManagerInterfaceLog;

        /// <summary>
        /// Helper class that wraps the QuerySession Log 
        /// </summary>
        public static ILog QuerySessionInterfaceLog;

        /// <summary>
        /// Helper class that wraps the EditSession Log 
        /// </summary>
        public static ILog EditSessionInterfaceLog;

        /// <summary>
        /// Creates all of the static loggers once, on first use of the LogWrapper
        /// </summary>
        static LogWrapper()
        {
            // log4net returns the same logger instance for the same name, so these fields share
            // configuration with any other code that asks for these names. The dotted names place
            // each logger under "ra.viewe", so appender and level settings made there apply to
            // every logger below it.
            DibQueryGeneralLog = LogManager.GetLogger(STRING_LOG_DIBQUERY_GENERAL);
            DibQueryStartUpLog = LogManager.GetLogger(STRING_LOG_DIBQUERY_STARTUP);
            DibQueryExceptionLog = LogManager.GetLogger(STRING_LOG_DIBQUERY_EXCEPTIONS);
            DibQueryInterfaceLog = LogManager.GetLogger(STRING_LOG_DIBQUERY_INTERFACE);

            DibStartUpLog = LogManager.GetLogger(STRING_LOG_DIB_STARTUP);
            DibGeneralLog = LogManager.GetLogger(STRING_LOG_DIB_GENERAL);
            DibExceptionLog = LogManager.GetLogger(STRING_LOG_DIB_EXCEPTIONS);
            DibInterfaceLog = LogManager.GetLogger(STRING_LOG_DIB_INTERFACE);

            // This logger is named below "ra.viewe.interface.dibquery", so configuration set on
            // DibQueryInterfaceLog's name also reaches this logger unless it is overridden here.
            DibQueryDibInterfaceLog = LogManager.GetLogger(STRING_LOG_DIBQUERY_DIB_INTERFACE);
            // The session, query and edit session loggers all end in ".dibquery" but sit under
            // "ra.viewe.interface", not under the dibquery general branch.
            SessionManagerInterfaceLog = LogManager.GetLogger(STRING_LOG_SESSION_MANAGER_INTERFACE);
            QuerySessionInterfaceLog = LogManager.GetLogger(STRING_LOG_QUERY_SESSION_INTERFACE);
            EditSessionInterfaceLog = LogManager.GetLogger(STRING_LOG_EDIT_SESSION_INTERFACE);
        }

        /// <summary>
        /// Writes every part to DibQueryExceptionLog at Error level, whichever subsystem raised the
        /// exception: the caller's message first, then the type and message, then the stack trace.
        /// </summary>
        public static void LogException(string msg, Exception ex)
        {
            DibQueryExceptionLog.Error(msg);
            // The full type name is logged because the message alone often does not identify the
            // exception kind.
            DibQueryExceptionLog.Error(ex.GetType().FullName + " " + ex.Message);
            // An exception that was created but never thrown has a null StackTrace, so only the
            // two header lines are written for it.
            if (ex.StackTrace != null)
            {
                // Each stack frame becomes a separate log event. This keeps traces readable in
                // appenders that do not handle embedded line breaks. The split uses the host's
                // newline, so text with other line endings stays on one line.
                string[] stackTraceLines = Regex.Split(ex.StackTrace, Environment.NewLine);
                foreach (string line in stackTraceLines)
                {
                    DibQueryExceptionLog.Error(line);
                }
            }
        }


        /// <summary>
        /// Last Resort Stack Trace Handler - prints every line on its own line - which
        /// is the way it should be logged - but some log appenders may not support.
        /// Tab characters are replaced.
        /// </summary>
        public static void LogTraceContainingNewLines(ILog log, string log4NetLevel, string msg)
        {
            // Ensures the invalid level notice is written only once per call, not once per line.
            bool defaultLevelWarning = true;
            log4NetLevel.ToUpper();
            // A tab becomes a dot followed by four spaces. For example, "\tat Foo()" is logged as
            // ".    at Foo()", so the indent is still visible where tabs are stripped.
            msg = msg.Replace("\t", ".    ");

            // Splitting on the host newline sends each line to the chosen level as its own event.
            // An empty msg still yields one empty line.
            string[] stackTraceLines = Regex.Split(msg, Environment.NewLine);
            foreach (string line in stackTraceLines)
            {
                // Level names are compared without regard to case, so "warn" and "WARN" select the
                // same method.
                if (0 == string.Compare(log4NetLevel, "DEBUG", true))
                {
                    log.Debug(line);
                }
                else if (0 == string.Compare(log4NetLevel, "INFO", true))
                {
                    log.Info(line);
                }
                else if (0 == string.Compare(log4NetLevel, "WARN", true))
                {
                    log.Warn(line);
                }
                else if (0 == string.Compare(log4NetLevel, "ERROR", true))
                {
                    log.Error(line);
                }
                else if (0 == string.Compare(log4NetLevel, "FATAL", true))
                {
                    log.Fatal(line);
                }
                else
                {
                    // Any name outside the five log4net levels falls back to Error, so the trace
                    // is never dropped.
                    if (defaultLevelWarning)
                    {
                        defaultLevelWarning = false;
                        log.Error("Invalid log4NetLevel in LogTraceContainingNewLines (" + log4NetLevel + ") - defaulting to Error");
                    }
                    log.Error(line);
                }
            }
        }
    }
}
