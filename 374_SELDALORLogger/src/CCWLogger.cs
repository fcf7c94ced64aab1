using System;
using System.Configuration;
using log4net;

namespace SELDALOR.Logger
{
    /// <summary>
    /// Used for logging using log4net. Every instance writes to the one log4net logger named
    /// "__CCWLogger__" (the name AILogger shares), so levels and appenders are set for that name;
    /// the calling type only prefixes the message, as "Type | message".
    /// </summary>
    public class CCWLogger : ICCWLogger
    {
        private static readonly ILog Logger = LogManager.GetLogger("__CCWLogger__");
        private readonly string _type;

        private CCWLogger(string type)
        {
            _type = type + " | ";
        }

        /// <summary>
        /// Gets a logger whose messages are prefixed with the given type's full name.
        /// </summary>
        public static CCWLogger GetLogger(Type type)
        {
            return new CCWLogger(type == null ? null : type.ToString());
        }

        /// <summary>
        /// Logs the message at debug level only when the appSettings key is present (its value is
        /// not read).
        /// </summary>
        public void DebugIfAppKey(object message, string appCfgKey)
        {
            if (ConfigurationManager.AppSettings[appCfgKey] != null)
                Debug(message);
        }

        public void Debug(object message)
        {
            if (Logger.IsDebugEnabled) Logger.Debug(_type + message);
        }

        public void DebugFormat(string format, params object[] args)
        {
            if (Logger.IsDebugEnabled) Logger.DebugFormat(_type + format, args);
        }

        public void Error(object message)
        {
            if (Logger.IsErrorEnabled) Logger.Error(_type + message);
        }

        public void ErrorFormat(string format, params object[] args)
        {
            if (Logger.IsErrorEnabled) Logger.ErrorFormat(_type + format, args);
        }

        public void Fatal(object message)
        {
            if (Logger.IsFatalEnabled) Logger.Fatal(_type + message);
        }

        public void FatalFormat(string format, params object[] args)
        {
            if (Logger.IsFatalEnabled) Logger.FatalFormat(_type + format, args);
        }

        public void Info(object message)
        {
            if (Logger.IsInfoEnabled) Logger.Info(_type + message);
        }

        public void InfoFormat(string format, params object[] args)
        {
            if (Logger.IsInfoEnabled) Logger.InfoFormat(_type + format, args);
        }

        public void Warn(object message)
        {
            if (Logger.IsWarnEnabled) Logger.Warn(_type + message);
        }

        public void WarnFormat(string format, params object[] args)
        {
            if (Logger.IsWarnEnabled) Logger.WarnFormat(_type + format, args);
        }
    }
}
