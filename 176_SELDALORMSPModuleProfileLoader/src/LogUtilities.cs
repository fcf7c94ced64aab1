/*
 * Wraps each ICCWLogger level call in a null check, so callers can pass a missing logger and have
 * the message dropped instead of hitting a NullReferenceException. Each plain method forwards one
 * message object. Each Format variant forwards a format string and its argument array unchanged,
 * leaving all formatting to the logger.
 */
using System;
using SELDALOR.Logger;

namespace SELDALOR.MSP.ModuleProfileLoader
{
    /// <summary>
    /// A set of utilities to facilitate ICCWLogger logger Debug, Info, Warn, Error and Fatal invocation
    /// </summary>
    internal static class LogUtilities
    {
        /// <summary>
        /// Only the logger is tested, so a null message is still passed on when a logger is
        /// present.
        /// </summary>
        internal static void Debug(ICCWLogger ccwLogger, object message)
        {
            if(ccwLogger != null)
            {
                ccwLogger.Debug(message);
            }
        }

        /// <summary>
        /// The params array is handed over as the same array object, so an array the caller built
        /// explicitly reaches the logger without being copied.
        /// </summary>
        internal static void DebugFormat(ICCWLogger ccwLogger, String format, params Object[] args)
        {
            if (ccwLogger != null)
            {
                ccwLogger.DebugFormat(format, args);
            }
        }

        internal static void Error(ICCWLogger ccwLogger, object message)
        {
            if (ccwLogger != null)
            {
                ccwLogger.Error(message);
            }
        }

        internal static void ErrorFormat(ICCWLogger ccwLogger, String format, params Object[] args)
        {
            if (ccwLogger != null)
            {
                ccwLogger.ErrorFormat(format, args);
            }
        }

        /// <summary>
        /// Fatal follows the same pattern as the other levels: with a null logger the call does
        /// nothing and reports nothing back.
        /// </summary>
        internal static void Fatal(ICCWLogger ccwLogger, object message)
        {
            if (ccwLogger != null)
            {
                ccwLogger.Fatal(message);
            }
        }

        internal static void FatalFormat(ICCWLogger ccwLogger, String format, params Object[] args)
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

        internal static void InfoFormat(ICCWLogger ccwLogger, String format, params Object[] args)
        {
            if (ccwLogger != null)
            {
                ccwLogger.InfoFormat(format, args);
            }
        }

        internal static void Warn(ICCWLogger ccwLogger, object message)
        {
            if (ccwLogger != null)
            {
                ccwLogger.Warn(message);
            }
        }

        /// <summary>
        /// No formatting happens here, so a format string that does not match its arguments is only
        /// seen by the logger, and never when the logger is null.
        /// </summary>
        internal static void WarnFormat(ICCWLogger ccwLogger, String format, params Object[] args)
        {
            if (ccwLogger != null)
            {
                ccwLogger.WarnFormat(format, args);
            }
        }
    }
}
