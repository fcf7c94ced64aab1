/*
 * Provides a plain and a format variant for each logging level (Debug, Error, Fatal, Info, Warn).
 * Each variant does nothing when the logger passed in is null, so callers such as
 * RmdExecutableTaskDecorator can log without checking first.
 */
using SELDALOR.Logger;

namespace SELDALOR.RunModeDownload
{
    static class RmdLogUtilities
    {
        /// <summary>
        /// A null logger drops the message silently. The message is passed as an object, and
        /// turning it into text is left to the logger.
        /// </summary>
        internal static void Debug(ICCWLogger ccwLogger, object message)
        {
            if (ccwLogger != null)
            {
                ccwLogger.Debug(message);
            }
        }

        /// <summary>
        /// The format string and args go to the logger unchanged. With a null logger the format is
        /// never applied, so a malformed format string raises no error.
        /// </summary>
        internal static void DebugFormat(ICCWLogger ccwLogger, string format, params object[] args)
        {
            if (ccwLogger != null)
            {
                ccwLogger.DebugFormat(format, args);
            }
        }

        /// <summary>
        /// RmdExecutableTaskDecorator uses this method, appending the stack trace to its message
        /// text.
        /// </summary>
        internal static void Error(ICCWLogger ccwLogger, object message)
        {
            if (ccwLogger != null)
            {
                ccwLogger.Error(message);
            }
        }

        internal static void ErrorFormat(ICCWLogger ccwLogger, string format, params object[] args)
        {
            if (ccwLogger != null)
            {
                ccwLogger.ErrorFormat(format, args);
            }
        }

        /// <summary>
        /// Fatal follows the same null rule as the other levels.
        /// </summary>
        internal static void Fatal(ICCWLogger ccwLogger, object message)
        {
            if (ccwLogger != null)
            {
                ccwLogger.Fatal(message);
            }
        }

        internal static void FatalFormat(ICCWLogger ccwLogger, string format, params object[] args)
        {
            if (ccwLogger != null)
            {
                ccwLogger.FatalFormat(format, args);
            }
        }

        internal static void Info(ICCWLogger ccwLogger, object message)
        {
            if (ccwLogger != null)
            {
                ccwLogger.Info(message);
            }
        }

        internal static void InfoFormat(ICCWLogger ccwLogger, string format, params object[] args)
        {
            if (ccwLogger != null)
            {
                ccwLogger.InfoFormat(format, args);
            }
        }

        /// <summary>
        /// Warn and WarnFormat complete the set and follow the same null rule.
        /// </summary>
        internal static void Warn(ICCWLogger ccwLogger, object message)
        {
            if (ccwLogger != null)
            {
                ccwLogger.Warn(message);
            }
        }

        internal static void WarnFormat(ICCWLogger ccwLogger, string format, params object[] args)
        {
            if (ccwLogger != null)
            {
                ccwLogger.WarnFormat(format, args);
            }
        }
    }
}
