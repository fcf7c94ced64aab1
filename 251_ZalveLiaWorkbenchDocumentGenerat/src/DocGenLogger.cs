/*
 * Wraps one log4net logger behind level-specific write methods for the document generator. The
 * static constructor configures logging from an embedded XML resource, then caches which of the
 * five levels are enabled. Every public entry point checks that cache first and returns without
 * work when its level is off. Each level has a string overload and a Func<string> overload; the
 * delegate overload builds its message only when the level is on. All output funnels into write,
 * which passes calls to the logger one at a time under a single lock.
 */
using System;

namespace ZalveLia.Workbench.DocumentGenerator
{
    internal static partial class DocGenLogger
    {
        private static readonly log4net.ILog _logger;
        /// <summary>
        /// Enabled flags indexed by (int)LogKind, so the array order Debug, Info, Warn, Error,
        /// Fatal must match the enum order; reordering either one makes a level read another
        /// level's flag.
        /// </summary>
        private static readonly bool[] _loggerState;
        private static readonly object SyncRoot;

        static DocGenLogger()
        {
            SyncRoot = new object();
            _logger = log4net.LogManager.GetLogger(typeof(DocGenLogger));

            // Configuration runs before the flags below are read, so the cached states reflect it;
            // the flags are read only here, so levels changed later are not seen by this class.
            ZalveLia.Setup.Log.ConfigureXmlLogger("DocGenLogConfig.xml", "DocGen.log", Resources.DocGenLogConfig);

            _loggerState = new[]
                           {
                               _logger.IsDebugEnabled,
                               _logger.IsInfoEnabled,
                               _logger.IsWarnEnabled,
                               _logger.IsErrorEnabled,
                               _logger.IsFatalEnabled,
                           };
        }

        /// <summary>
        /// The values 0 to 4 double as indices into _loggerState.
        /// </summary>
        internal enum LogKind
        {
            Debug,
            Info,
            Warn,
            Error,
            Fatal
        }

        internal static void WriteDebug(Func<string> message)
        {
            // With Debug off the delegate is neither null-checked nor invoked, so a null delegate
            // throws only when the level is enabled.
            if (!_loggerState[(int)LogKind.Debug])
                return;

            if (message == null)
                throw new ArgumentNullException("message");

            Write(message(), LogKind.Debug);
        }

        internal static void WriteDebug(string message)
        {
            if (!_loggerState[(int)LogKind.Debug])
                return;

            // A null or empty message returns silently when Debug is off and throws
            // ArgumentException from Write when it is on.
            Write(message, LogKind.Debug);
        }

        internal static void WriteInfo(Func<string> message)
        {
            if (!_loggerState[(int)LogKind.Info])
                return;

            if (message == null)
                throw new ArgumentNullException("message");

            Write(message(), LogKind.Info);
        }

        internal static void WriteInfo(string message)
        {
            if (!_loggerState[(int)LogKind.Info])
                return;

            Write(message, LogKind.Info);
        }

        internal static void WriteWarn(Func<string> message)
        {
            if (!_loggerState[(int)LogKind.Warn])
                return;

            if (message == null)
                throw new ArgumentNullException("message");

            Write(message(), LogKind.Warn);
        }

        internal static void WriteWarn(string message)
        {
            if (!_loggerState[(int)LogKind.Warn])
                return;

            Write(message, LogKind.Warn);
        }

        internal static void WriteError(Func<string> message)
        {
            if (!_loggerState[(int)LogKind.Error])
                return;

            if (message == null)
                throw new ArgumentNullException("message");

            Write(message(), LogKind.Error);
        }

        internal static void WriteError(string message)
        {
            if (!_loggerState[(int)LogKind.Error])
                return;

            Write(message, LogKind.Error);
        }

        internal static void WriteFatal(Func<string> message)
        {
            if (!_loggerState[(int)LogKind.Fatal])
                return;

            if (message == null)
                throw new ArgumentNullException("message");

            Write(message(), LogKind.Fatal);
        }

        internal static void WriteFatal(string message)
        {
            if (!_loggerState[(int)LogKind.Fatal])
                return;

            Write(message, LogKind.Fatal);
        }

        /// <summary>
        /// The message check comes before the level check, so a direct call with an empty message
        /// throws even when its level is disabled; for example Write("", LogKind.Debug) throws
        /// while Debug is off.
        /// </summary>
        internal static void Write(string message, LogKind logKind)
        {
            if (string.IsNullOrEmpty(message))
                throw new ArgumentException("message");

            if (!_loggerState[(int)logKind])
                return;

            write(message, null, logKind);
        }

        private static void Write(string message, Exception exception, LogKind logKind)
        {
            if (string.IsNullOrEmpty(message))
                throw new ArgumentException("message");

            if (exception == null)
                throw new ArgumentNullException("exception");

            if (!_loggerState[(int)logKind])
                return;

            write(message, exception, logKind);
        }

        /// <summary>
        /// Hands the message (and exception, when there is one) to the log4net logger at the level
        /// of its kind.
        /// </summary>
        private static void write(string message, Exception exception, LogKind logKind)
        {
            // The lock serialises callers so messages reach the logger one at a time.
            lock (SyncRoot)
            {
                switch (logKind)
                {
                    case LogKind.Debug:
                        _logger.Debug(message, exception);
                        break;
                    case LogKind.Info:
                        _logger.Info(message, exception);
                        break;
                    case LogKind.Warn:
                        _logger.Warn(message, exception);
                        break;
                    case LogKind.Error:
                        _logger.Error(message, exception);
                        break;
                    // Fatal and any value outside the declared members both land here.
                    default:
                        _logger.Fatal(message, exception);
                        break;
                }
            }
        }
    }
}
