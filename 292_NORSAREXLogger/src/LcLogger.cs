using System;
using System.Configuration;
using log4net;

namespace NORSAREX.Logger
{
    /// <summary>
    /// Used for logging using log4net.
    /// </summary>
    public static class LcLogger
    {
        /// <summary>
        /// Every caller shares this one fixed logger name, so log4net levels and appenders are set
        /// for this name, not per calling type. The typeName passed in appears only as text in the
        /// message.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger("__LcLogger__");

        /// <summary>
        /// Gets type appended with |
        /// </summary>
        /// <param name="typeName">Type of instance calling LCLogger</param>
        /// <returns>String</returns>
        private static string CombineTypeName(string typeName)
        {
            // For example, "JobRunner" gives "JobRunner | ". A null typeName gives " | " because
            // string concatenation treats null as empty.
            return typeName + " | ";
        }

        /// <summary>
        /// Checks if the appkey is in the configuration file to see if the level is to be logged.
        /// If so, calls debug method.
        /// </summary>
        /// <param name="type">Type of instance calling LCLogger</param>
        /// <param name="message">Message to be logged</param>
        /// <param name="appCfgKey">App keys to be checked</param>
        public static void DebugIfAppKey(string type, object message, string appCfgKey)
        {
            // Only the key's presence counts; its value is never read. A key missing from
            // appSettings gives null here, and then nothing is logged. Debug must also be enabled
            // in log4net for the message to appear.
            if (ConfigurationManager.AppSettings[appCfgKey] != null)
                Debug(type, message);
        }

        /// <summary>
        /// Checks if the appkey is in the configuration file to see if the level is to be logged.
        /// If so, calls debug method.
        /// </summary>
        /// <param name="typeName">Type of instance calling LCLogger</param>
        /// <param name="format">Format string</param>
        /// <param name="appCfgKey">App keys to be checked</param>
        /// <param name="args">Args to be formatted and displayed in string</param>
        public static void DebugFormatIfAppKey(string typeName, string format, string appCfgKey, params object[] args)
        {
            // Same presence-only test as DebugIfAppKey. The args are formatted only when the key
            // exists and debug is enabled.
            if (ConfigurationManager.AppSettings[appCfgKey] != null)
                DebugFormat(typeName, format, args);
        }

        /// <summary>
        /// Logs debug information.
        /// </summary>
        /// <param name="typeName">Type of instance calling LCLogger</param>
        /// <param name="message">Message to be logged</param>
        public static void Debug(string typeName, object message)
        {
            // Checking the level first skips building the combined string when debug is off. The
            // message is turned into text by concatenation, so a null message logs just the
            // prefix.
            if (Logger.IsDebugEnabled)
                Logger.Debug(CombineTypeName(typeName) + message);
        }

        /// <summary>
        /// Logs debug information.
        /// </summary>
        /// <param name="typeName">Type of instance calling LCLogger</param>
        /// <param name="format">Format string</param>
        /// <param name="args">Args to be formatted and displayed in string</param>
        public static void DebugFormat(string typeName, string format, params object[] args)
        {
            // The prefix is joined onto the format string itself, so any braces in typeName are
            // parsed as format items. For example, "Job" with "{0} done" and args "x" gives "Job |
            // x done".
            if (Logger.IsDebugEnabled)
                Logger.DebugFormat(CombineTypeName(typeName) + format, args);
        }

        /// <summary>
        /// Logs error information.
        /// </summary>
        /// <param name="typeName">Type of instance calling LCLogger</param>
        /// <param name="message">Message to be logged</param>
        public static void Error(string typeName, object message)
        {
            // Same guard as Debug, so the string is built only when error is enabled.
            if (Logger.IsErrorEnabled)
                Logger.Error(CombineTypeName(typeName) + message);
        }

        /// <summary>
        /// Logs error information.
        /// </summary>
        /// <param name="typeName">Type of instance calling LCLogger</param>
        /// <param name="format">Format string</param>
        /// <param name="args">Args to be formatted and displayed in string</param>
        public static void ErrorFormat(string typeName, string format, params object[] args)
        {
            // As in DebugFormat, braces in typeName become part of the format string.
            if (Logger.IsErrorEnabled)
                Logger.ErrorFormat(CombineTypeName(typeName) + format, args);
        }

        /// <summary>
        /// Logs fatal information.
        /// </summary>
        /// <param name="typeName">Type of instance calling LCLogger</param>
        /// <param name="message">Message to be logged</param>
        public static void Fatal(string typeName, object message)
        {
            // Same guard as Debug, so the string is built only when fatal is enabled.
            if (Logger.IsFatalEnabled)
                Logger.Fatal(CombineTypeName(typeName) + message);
        }

        /// <summary>
        /// Logs fatal information.
        /// </summary>
        /// <param name="typeName">Type of instance calling LCLogger</param>
        /// <param name="format">Format string</param>
        /// <param name="args">Args to be formatted and displayed in string</param>
        public static void FatalFormat(string typeName, string format, params object[] args)
        {
            // As in DebugFormat, braces in typeName become part of the format string.
            if (Logger.IsFatalEnabled)
                Logger.FatalFormat(CombineTypeName(typeName) + format, args);
        }

        /// <summary>
        /// Logs info information.
        /// </summary>
        /// <param name="typeName">Type of instance calling LCLogger</param>
        /// <param name="message">Message to be logged</param>
        public static void Info(string typeName, object message)
        {
            // Same guard as Debug, so the string is built only when info is enabled.
            if (Logger.IsInfoEnabled)
                Logger.Info(CombineTypeName(typeName) + message);
        }

        /// <summary>
        /// Logs info information.
        /// </summary>
        /// <param name="typeName">Type of instance calling LCLogger</param>
        /// <param name="format">Format to indicate how message is to displayed</param>
        /// <param name="args">Args to be formatted and displayed in string</param>
        public static void InfoFormat(string typeName, string format, params object[] args)
        {
            // As in DebugFormat, braces in typeName become part of the format string.
            if (Logger.IsInfoEnabled)
                Logger.InfoFormat(CombineTypeName(typeName) + format, args);
        }

        /// <summary>
        /// Logs warn information.
        /// </summary>
        /// <param name="typeName">Type of instance calling LCLogger</param>
        /// <param name="message">Message to be logged</param>
        public static void Warn(string typeName, object message)
        {
            // Same guard as Debug, so the string is built only when warn is enabled.
            if (Logger.IsWarnEnabled)
                Logger.Warn(CombineTypeName(typeName) + message);
        }

        /// <summary>
        /// Logs warn information.
        /// </summary>
        /// <param name="typeName">Type of instance calling LCLogger</param>
        /// <param name="format">Format to indicate how message is to displayed</param>
        /// <param name="args">Args to be formatted and displayed in string</param>
        public static void WarnFormat(string typeName, string format, params object[] args)
        {
            // As in DebugFormat, braces in typeName become part of the format string.
            if (Logger.IsWarnEnabled)
                Logger.WarnFormat(CombineTypeName(typeName) + format, args);
        }
    }
}
