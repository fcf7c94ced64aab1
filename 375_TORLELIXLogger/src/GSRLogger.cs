using System;
using System.Configuration;
using log4net;

namespace TORLELIX.Logger
{
    /// <summary>
    /// Used for logging using log4net. Every instance writes to the one log4net logger named
    /// "__GSRLogger__", so levels and appenders are set for that name; the calling type only
    /// prefixes the message, as "Type | message".
    /// </summary>
    public class GSRLogger
    {
        private readonly ILog _logger;
        private readonly string _type;

        protected GSRLogger(string loggerName, string typeName)
        {
            _logger = LogManager.GetLogger(loggerName);
            _type = typeName + " | ";
        }

        /// <summary>
        /// Gets a logger whose messages are prefixed with the given type's full name.
        /// </summary>
        public static GSRLogger GetLogger(Type type)
        {
            return GetLogger(type == null ? null : type.ToString());
        }

        /// <summary>
        /// Gets a logger whose messages are prefixed with the given type name.
        /// </summary>
        public static GSRLogger GetLogger(string typeName)
        {
            return new GSRLogger("__GSRLogger__", typeName);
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
            if (_logger.IsDebugEnabled) _logger.Debug(_type + message);
        }

        public void DebugFormat(string format, params object[] args)
        {
            if (_logger.IsDebugEnabled) _logger.DebugFormat(_type + format, args);
        }

        public void Error(object message)
        {
            if (_logger.IsErrorEnabled) _logger.Error(_type + message);
        }

        public void ErrorFormat(string format, params object[] args)
        {
            if (_logger.IsErrorEnabled) _logger.ErrorFormat(_type + format, args);
        }

        public void Fatal(object message)
        {
            if (_logger.IsFatalEnabled) _logger.Fatal(_type + message);
        }

        public void Info(object message)
        {
            if (_logger.IsInfoEnabled) _logger.Info(_type + message);
        }

        public void InfoFormat(string format, params object[] args)
        {
            if (_logger.IsInfoEnabled) _logger.InfoFormat(_type + format, args);
        }
    }
}
