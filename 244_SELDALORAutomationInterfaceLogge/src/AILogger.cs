/*
 * Wraps one shared log4net logger so each message carries the name of the type that asked for the
 * logger. GetLogger builds an instance holding that prefix, and each level method checks whether
 * its level is enabled before prepending the prefix and forwarding to log4net. All instances share
 * the same static log4net logger, so that logger's configuration governs every caller.
 */
using System;
using log4net;

namespace SELDALOR.AutomationInterface.Logger {
    public class AILogger : IAILogger {
        /// <summary>
        /// Every instance writes through this one named logger; the Type passed to GetLogger only
        /// changes the prefix.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger("__CCWLogger__");
        private readonly string _type;

        private AILogger(string type) {
            // For a type whose ToString gives "A.B", the prefix is "A.B | ", so Info("x") logs
            // "A.B | x".
            _type = type + " | ";
        }

        public static AILogger GetLogger(Type t) {
            // A null t throws NullReferenceException here.
            return new AILogger(t.ToString());
        }

        public void Debug(object message) {
            // Checking the level first skips building the prefixed string when the level is off.
            if (_logger.IsDebugEnabled) _logger.Debug(_type + message);
        }

        public void DebugFormat(string format, params object[] args) {
            // The prefix is joined to the format string itself, and args fill its placeholders
            // afterwards.
            if (_logger.IsDebugEnabled) _logger.DebugFormat(_type + format, args);
        }

        public void Error(object message) {
            if (_logger.IsErrorEnabled) _logger.Error(_type + message);
        }

        public void ErrorFormat(string format, params object[] args) {
            if (_logger.IsErrorEnabled) _logger.ErrorFormat(_type + format, args);
        }

        public void Fatal(object message) {
            if (_logger.IsFatalEnabled) _logger.Fatal(_type + message);
        }

        public void FatalFormat(string format, params object[] args) {
            if (_logger.IsFatalEnabled) _logger.FatalFormat(_type + format, args);
        }

        public void Info(object message) {
            if (_logger.IsInfoEnabled) _logger.Info(_type + message);
        }

        public void InfoFormat(string format, params object[] args) {
            if (_logger.IsInfoEnabled) _logger.InfoFormat(_type + format, args);
        }

        public void Warn(object message) {
            if (_logger.IsWarnEnabled) _logger.Warn(_type + message);
        }

        public void WarnFormat(string format, params object[] args) {
            if (_logger.IsWarnEnabled) _logger.WarnFormat(_type + format, args);
        }
    }
}
